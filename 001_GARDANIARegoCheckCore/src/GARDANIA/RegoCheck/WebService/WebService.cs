namespace GARDANIA.RegoCheck.WebService {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System.Threading.Tasks;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public enum RegistrationPublicStatusTypeCode {
        
        /// <remarks/>
        EXPIRED,
        
        /// <remarks/>
        NOT_REGISTERED,
        
        /// <remarks/>
        REGISTERED,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public enum RegistrationPublicStatusTypeName {
        
        /// <remarks/>
        EXPIRED,
        
        /// <remarks/>
        NOT_REGISTERED,
        
        /// <remarks/>
        REGISTERED,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public enum PlateRegistrationTypeCode {
        
        /// <remarks/>
        TPLA,
        
        /// <remarks/>
        DPLA,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public enum PlateRegistrationTypeName {
        
        /// <remarks/>
        TRAILER_TRADE_PLATE,
        
        /// <remarks/>
        DEALER_PLATE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public enum RegistrationStatusTypeCode {
        
        /// <remarks/>
        AUTO_CANCELLED,
        
        /// <remarks/>
        CANCELLED,
        
        /// <remarks/>
        CURRENT,
        
        /// <remarks/>
        DORMANT,
        
        /// <remarks/>
        EXPIRED,
        
        /// <remarks/>
        LAPSED,
        
        /// <remarks/>
        PENDING,
        
        /// <remarks/>
        REJECTED,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/", ConfigurationName="GARDANIA.RegoCheck.WebService.GetRegistrationStatus")]
    public interface GetRegistrationStatus {
        
        // CODEGEN: Generating message contract since the wrapper name (GetRegistrationStatusexecuteRequest1) of message executeRequest does not match the default value (execute)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GARDANIA.RegoCheck.WebService.TransportPlateNo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GARDANIA.RegoCheck.WebService.DomainEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GARDANIA.RegoCheck.WebService.ServiceResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GARDANIA.RegoCheck.WebService.ServiceRequest))]
        System.Threading.Tasks.Task<GARDANIA.RegoCheck.WebService.executeResponse> executeAsync(GARDANIA.RegoCheck.WebService.executeRequest request);
    }
}
