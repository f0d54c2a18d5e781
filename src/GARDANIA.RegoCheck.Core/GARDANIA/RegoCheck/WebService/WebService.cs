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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetRegistrationStatusRequest))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/")]
    public abstract partial class ServiceRequest : object {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/")]
    public partial class GetRegistrationStatusRequest : ServiceRequest {
        
        private string callerReferenceField;
        
        private string onBehalfOfUserIdField;
        
        private string plateNoField;
        
        private string userIdField;
        
        private string vinNoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string CallerReference {
            get {
                return this.callerReferenceField;
            }
            set {
                this.callerReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string OnBehalfOfUserId {
            get {
                return this.onBehalfOfUserIdField;
            }
            set {
                this.onBehalfOfUserIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string PlateNo {
            get {
                return this.plateNoField;
            }
            set {
                this.plateNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string VinNo {
            get {
                return this.vinNoField;
            }
            set {
                this.vinNoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetRegistrationStatusResponse))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public abstract partial class ServiceResponse : object {
        
        private ServiceResult resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public ServiceResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class ServiceResult : object {
        
        private SuccessLevelType successLevelTypeField;
        
        private ResultType typeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public SuccessLevelType SuccessLevelType {
            get {
                return this.successLevelTypeField;
            }
            set {
                this.successLevelTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public ResultType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class SuccessLevelType : object {
        
        private SuccessLevelTypeCode codeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public SuccessLevelTypeCode Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public enum SuccessLevelTypeCode {
        
        /// <remarks/>
        I,
        
        /// <remarks/>
        W,
        
        /// <remarks/>
        E,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class ResultType : object {
        
        private string descriptionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class GetRegistrationStatusResponse : ServiceResponse {
        
        private TransportRegistration transportRegistrationField;
        
        private MotorVehicle motorVehicleField;
        
        private Trailer trailerField;
        
        private Vessel vesselField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public TransportRegistration TransportRegistration {
            get {
                return this.transportRegistrationField;
            }
            set {
                this.transportRegistrationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public MotorVehicle MotorVehicle {
            get {
                return this.motorVehicleField;
            }
            set {
                this.motorVehicleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public Trailer Trailer {
            get {
                return this.trailerField;
            }
            set {
                this.trailerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public Vessel Vessel {
            get {
                return this.vesselField;
            }
            set {
                this.vesselField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransportPlateNo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransportRegistration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MotorVehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Trailer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Vessel))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public abstract partial class DomainEntity : object {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class TransportPlateNo : DomainEntity {
        
        private string plateNoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string PlateNo {
            get {
                return this.plateNoField;
            }
            set {
                this.plateNoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class TransportRegistration : DomainEntity {
        
        private TransportPlateNo plateNoField;
        
        private PurposeOfUse purposeOfUseField;
        
        private Period effectivePeriodField;
        
        private RegistrationPublicStatus statusField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public TransportPlateNo PlateNo {
            get {
                return this.plateNoField;
            }
            set {
                this.plateNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public PurposeOfUse PurposeOfUse {
            get {
                return this.purposeOfUseField;
            }
            set {
                this.purposeOfUseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public Period EffectivePeriod {
            get {
                return this.effectivePeriodField;
            }
            set {
                this.effectivePeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public RegistrationPublicStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class PurposeOfUse : object {
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class Period : object {
        
        private System.DateTime endTimeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public System.DateTime EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class RegistrationPublicStatus : object {
        
        private RegistrationPublicStatusTypeName nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public RegistrationPublicStatusTypeName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class MotorVehicle : DomainEntity {
        
        private string descriptionField;
        
        private string grossCombinationMassField;
        
        private string grossVehicleMassField;
        
        private VehicleModel modelField;
        
        private string nrtcChargeCodeField;
        
        private string tareWeightField;
        
        private VehicleInspectionCertificate[] vehicleInspectionCertificateField;
        
        private string vinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string GrossCombinationMass {
            get {
                return this.grossCombinationMassField;
            }
            set {
                this.grossCombinationMassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string GrossVehicleMass {
            get {
                return this.grossVehicleMassField;
            }
            set {
                this.grossVehicleMassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public VehicleModel Model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string NrtcChargeCode {
            get {
                return this.nrtcChargeCodeField;
            }
            set {
                this.nrtcChargeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string TareWeight {
            get {
                return this.tareWeightField;
            }
            set {
                this.tareWeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("VehicleInspectionCertificate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public VehicleInspectionCertificate[] VehicleInspectionCertificate {
            get {
                return this.vehicleInspectionCertificateField;
            }
            set {
                this.vehicleInspectionCertificateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string Vin {
            get {
                return this.vinField;
            }
            set {
                this.vinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class VehicleModel : object {
        
        private VehicleModelUsage vehicleModelUsageField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public VehicleModelUsage VehicleModelUsage {
            get {
                return this.vehicleModelUsageField;
            }
            set {
                this.vehicleModelUsageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class VehicleModelUsage : object {
        
        private bool learnerApprovedField;
        
        private bool learnerApprovedSpecifiedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public bool LearnerApproved {
            get {
                return this.learnerApprovedField;
            }
            set {
                this.learnerApprovedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LearnerApprovedSpecified {
            get {
                return this.learnerApprovedSpecifiedField;
            }
            set {
                this.learnerApprovedSpecifiedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class VehicleInspectionCertificate : object {
        
        private string certificateNoField;
        
        private bool tenureExtendedField;
        
        private Period validityPeriodField;
        
        private VehicleInspectionType vehicleInspectionTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string CertificateNo {
            get {
                return this.certificateNoField;
            }
            set {
                this.certificateNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public bool TenureExtended {
            get {
                return this.tenureExtendedField;
            }
            set {
                this.tenureExtendedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public Period ValidityPeriod {
            get {
                return this.validityPeriodField;
            }
            set {
                this.validityPeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public VehicleInspectionType VehicleInspectionType {
            get {
                return this.vehicleInspectionTypeField;
            }
            set {
                this.vehicleInspectionTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class VehicleInspectionType : object {
        
        private VehicleInspectionTypeCode codeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public VehicleInspectionTypeCode Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public enum VehicleInspectionTypeCode {
        
        /// <remarks/>
        PROGRAMMED_INSPECTION,
        
        /// <remarks/>
        SAFETY_CERTIFICATE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class Trailer : DomainEntity {
        
        private string aggregateTrailerMassField;
        
        private string descriptionField;
        
        private string nrtcChargeCodeField;
        
        private string tareWeightField;
        
        private VehicleInspectionCertificate[] vehicleInspectionCertificateField;
        
        private string vinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string AggregateTrailerMass {
            get {
                return this.aggregateTrailerMassField;
            }
            set {
                this.aggregateTrailerMassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string NrtcChargeCode {
            get {
                return this.nrtcChargeCodeField;
            }
            set {
                this.nrtcChargeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string TareWeight {
            get {
                return this.tareWeightField;
            }
            set {
                this.tareWeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("VehicleInspectionCertificate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public VehicleInspectionCertificate[] VehicleInspectionCertificate {
            get {
                return this.vehicleInspectionCertificateField;
            }
            set {
                this.vehicleInspectionCertificateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string Vin {
            get {
                return this.vinField;
            }
            set {
                this.vinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/response/")]
    public partial class Vessel : DomainEntity {
        
        private string descriptionField;
        
        private string hinField;
        
        private string serialNoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string Hin {
            get {
                return this.hinField;
            }
            set {
                this.hinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string SerialNo {
            get {
                return this.serialNoField;
            }
            set {
                this.serialNoField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class executeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/", Order=0)]
        public GARDANIA.RegoCheck.WebService.GetRegistrationStatusRequest GetRegistrationStatusexecuteRequest1;
        
        public executeRequest() {
        }
        
        public executeRequest(GARDANIA.RegoCheck.WebService.GetRegistrationStatusRequest GetRegistrationStatusexecuteRequest1) {
            this.GetRegistrationStatusexecuteRequest1 = GetRegistrationStatusexecuteRequest1;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class executeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/", Order=0)]
        public GARDANIA.RegoCheck.WebService.GetRegistrationStatusResponse GetRegistrationStatusexecuteResponse1;
        
        public executeResponse() {
        }
        
        public executeResponse(GARDANIA.RegoCheck.WebService.GetRegistrationStatusResponse GetRegistrationStatusexecuteResponse1) {
            this.GetRegistrationStatusexecuteResponse1 = GetRegistrationStatusexecuteResponse1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    public interface GetRegistrationStatusChannel : GARDANIA.RegoCheck.WebService.GetRegistrationStatus, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    public partial class GetRegistrationStatusClient : System.ServiceModel.ClientBase<GARDANIA.RegoCheck.WebService.GetRegistrationStatus>, GARDANIA.RegoCheck.WebService.GetRegistrationStatus {
        
        public GetRegistrationStatusClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GARDANIA.RegoCheck.WebService.executeResponse> GARDANIA.RegoCheck.WebService.GetRegistrationStatus.executeAsync(GARDANIA.RegoCheck.WebService.executeRequest request) {
            return base.Channel.executeAsync(request);
        }
        
        public System.Threading.Tasks.Task<GARDANIA.RegoCheck.WebService.executeResponse> executeAsync(GARDANIA.RegoCheck.WebService.GetRegistrationStatusRequest GetRegistrationStatusexecuteRequest1) {
            GARDANIA.RegoCheck.WebService.executeRequest inValue = new GARDANIA.RegoCheck.WebService.executeRequest();
            inValue.GetRegistrationStatusexecuteRequest1 = GetRegistrationStatusexecuteRequest1;
            return ((GARDANIA.RegoCheck.WebService.GetRegistrationStatus)(this)).executeAsync(inValue);
        }
    }
}
