/*
 * Holds the app's configuration as nested objects for URLs, settings, per-platform secrets and
 * SOAP request templates. Each class with an InitializeDefaults method fills values after the
 * object is built. AppConfig creates missing sections, SettingsConfig replaces zero numbers and
 * blank strings with fixed defaults, and SoapMessages writes all its templates.
 * AppConfig.InitializeDefaults does not call the nested InitializeDefaults methods, so a section
 * it creates keeps zeros and nulls until its own method runs. SettingsConfig also turns its
 * Environment string into an AppEnvironment value.
 */
using GARDANIA.RegoCheck.Core;
using GARDANIA.RegoCheck.Core.Models;
using System.Text.Json;
using System;
using System.Xml.Serialization;

namespace GARDANIA.RegoCheck.Core.Models;

/// <summary>
/// Root configuration. Any of its four sections can be null until InitializeDefaults runs, and
/// SoapMessages stays null even after it.
/// </summary>
public class AppConfig
{
    public UrlsConfig? Urls { get; set; }
    public SettingsConfig? Settings { get; set; }
    public AppCenterConfig? AppCenter { get; set; }
    public SoapMessages? SoapMessages { get; set; }

    /// <summary>
    /// Only creates sections that are null, so sections already present keep their values and
    /// calling it again changes nothing.
    /// </summary>
    public void InitializeDefaults()
    {
        if (Settings == null)
        {
            Settings = new SettingsConfig();
        }
        if (Urls == null)
        {
            Urls = new UrlsConfig();
        }
        if (AppCenter == null)
        {
            AppCenter = new AppCenterConfig();
        }
    }
}
/// <summary>
/// URL strings, all nullable. None of them gets a default anywhere in this file.
/// </summary>
public class UrlsConfig
{
    public string? TermsOfUseUrl { get; set; }
    public string? TermsOfUseInstallUrl { get; set; }
    public string? OnlineServicesUrl { get; set; }
    public string? IamRulesUrl { get; set; }
    public string? AndroidUpdateUrl { get; set; }
    public string? TncRenewNowUrl { get; set; }
    public string? AppStoreUpdateUrl { get; set; }
    public string? CoiReminderUrl { get; set; }
    public string? AppVersionUrl { get; set; }
    public string? RegoCheckServiceUrl { get; set; }
    public string? AppMessageServiceUrl { get; set; }
}
/// <summary>
/// Preference key names, default reminder values, font sizes, input lengths, status texts and
/// platform names. Its numeric and string members treat zero and blank as unset when
/// InitializeDefaults runs.
/// </summary>
public class SettingsConfig
{
    public string? ReminderLeadtimeKey { get; set; }
    public string? ReminderTimeKey { get; set; }
    public string? COIReminderLeadtimeKey { get; set; }
    public string? COIReminderTimeKey { get; set; }
    public string? AcceptedTermsKey { get; set; }
    /// <summary>
    /// InitializeDefaults does not touch this value, so it stays false unless it is configured.
    /// </summary>
    public bool AcceptedTermsDefaultValue { get; set; }
    public int  COIReminderTimeDefaultValue { get; set; }
    public int  COIReminderLeadtimeDefaultValue { get; set; }
    public int ReminderTimeDefaultValue { get; set; }
    public int ReminderLeadtimeDefaultValue { get; set; }
    public int LabelFontSize { get; set; }
    public int TextboxFontSize { get; set; }
    public int CellTitleFontSize { get; set; }
    public int CellSubTitleFontSize { get; set; }
    public int CellFooterFontSize { get; set; }
    public int VinLength { get; set; }
    public int RegoLength { get; set; }
    public int DefaultReminderDays { get; set; }
    public int CoiDefaultReminderDays { get; set; }
    public int CertLength { get; set; }
    public string? TncVariable { get; set; }
    public string? StatusNotRegistered { get; set; }
    public string? StatusExpired { get; set; }
    public string? StatusRegistered { get; set; }
    public string? StatusCurrent { get; set; }
    public string? CoiCertificateType { get; set; }
    public string? AppName { get; set; }
    public string? PlatformIos { get; set; }
    public string? PlatformDroid { get; set; }
    public string? GAKey { get; set; }
    public string? AppDbName { get; set; }
    /// <summary>
    /// Environment, CertName and CertPassword get no default in InitializeDefaults. A null
    /// Environment is handled by AppEnvironment.
    /// </summary>
    public string Environment { get; set; }
    public string CertName { get; set; }
    public string CertPassword { get; set; }
    /// <summary>
    /// Derived on each read after lowercasing Environment. Null, empty or whitespace, or any text
    /// starting with "prod" (for example "Production" or "PROD-2"), gives Production. Everything
    /// else, such as "uat", gives Test.
    /// </summary>
    public AppEnvironment AppEnvironment
    {
        get
        {
            var value = Environment?.ToLower() ?? "";
            if (string.IsNullOrWhiteSpace(value) || value.StartsWith("prod"))
            {
                return AppEnvironment.Production;
            }
            else
            {
                return AppEnvironment.Test;
            }
        }
    }
    /// <summary>
    /// Fills each unset member with a fixed value. Because zero means unset, a configured 0 is
    /// replaced too: a VinLength of 0 becomes 17. Values that are already set are kept, so running
    /// it again changes nothing.
    /// </summary>
    public void InitializeDefaults()
    {
        if (ReminderTimeDefaultValue == 0)
        {
            ReminderTimeDefaultValue = 13;
        }
        if (ReminderLeadtimeDefaultValue == 0)
        {
            ReminderLeadtimeDefaultValue = 4;
        }
        if (COIReminderTimeDefaultValue == 0)
        {
            COIReminderTimeDefaultValue = 13;
        }
        if (COIReminderLeadtimeDefaultValue == 0)
        {
            COIReminderLeadtimeDefaultValue = 4;
        }
        if (string.IsNullOrWhiteSpace(AppDbName))
        {
            AppDbName = "appdata.db";
        }
        if (LabelFontSize == 0)
        {
            LabelFontSize = 16;
        }
        if (TextboxFontSize == 0)
        {
            TextboxFontSize = 16;
        }
        if(CellTitleFontSize == 0)
        {
            CellTitleFontSize = 15;
        }
        if (CellSubTitleFontSize == 0)
        {
            CellSubTitleFontSize = 14;
        }
        if(CellFooterFontSize == 0)
        {
            CellFooterFontSize = 11;
        }
        if (VinLength == 0)
        {
            VinLength = 17;
        }
        if (RegoLength == 0)
        {
            RegoLength = 8;
        }
        // These two defaults are negative (-3 and -7). A configured non-zero value is kept
        // whatever its sign.
        if (DefaultReminderDays == 0)
        {
            DefaultReminderDays = -3;
        }
        if (CoiDefaultReminderDays == 0)
        {
            CoiDefaultReminderDays = -7;
        }
        if (CertLength == 0)
        {
            CertLength = 2000;
        }
        if(string.IsNullOrWhiteSpace(TncVariable))
        {
            TncVariable = "TNCAccepted2";
        }
        if(string.IsNullOrWhiteSpace(StatusNotRegistered))
        {
            StatusNotRegistered = "NOT REGISTERED";
        }
        if(string.IsNullOrWhiteSpace(StatusExpired))
        {
            StatusExpired = "EXPIRED";
        }
        if (string.IsNullOrWhiteSpace(StatusRegistered))
        {
            StatusRegistered = "REGISTERED";
        }
        if(string.IsNullOrWhiteSpace(StatusCurrent))
        {
            StatusCurrent = "CURRENT";
        }
        if(string.IsNullOrWhiteSpace(CoiCertificateType))
        {
            CoiCertificateType = "PROGRAMMED_INSPECTION";
        }
        if(string.IsNullOrWhiteSpace(AppName))
        {
            AppName = "regocheck";
        }
        if(string.IsNullOrWhiteSpace(PlatformIos))
        {
            PlatformIos = "ios";
        }
        if (string.IsNullOrWhiteSpace(PlatformDroid))
        {
            PlatformDroid = "android";
        }
        if (string.IsNullOrWhiteSpace(GAKey))
        {
            GAKey = "YOUR_GA_TRACKING_ID";
        }
    }
}
/// <summary>
/// Per-platform AppSecret holders. Either entry may be null, and AppConfig.InitializeDefaults
/// creates this object without filling them.
/// </summary>
public class AppCenterConfig
{
    public PlatformConfig? Android { get; set; }
    public PlatformConfig? iOS { get; set; }
}
public class PlatformConfig
{
    public string? AppSecret { get; set; }
}
/// <summary>
/// SOAP 1.2 envelope and element templates, each with a single {0} placeholder for composite
/// formatting.
/// </summary>
public class SoapMessages
{
    public string SOAPRequest { get; set; }
    public string SOAPPlate { get; set; }
    public string SOAPVIN { get; set; }
    public string SOAPV3RequestRego { get; set; }
    public string SOAPV3RequestVIN { get; set; }
    /// <summary>
    /// Unlike the other InitializeDefaults methods, this one overwrites every template
    /// unconditionally, so any templates loaded from configuration are replaced. The templates
    /// contain no other braces, so formatting each with one argument leaves the rest unchanged.
    /// </summary>
    public void InitializeDefaults()
    {
        SOAPRequest = "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:v1=\"http://services.example/srvc/getregistrationstatus/v2_0/\"><soap:Header/><soap:Body><v1:GetRegistrationStatusexecuteRequest1>{0}</v1:GetRegistrationStatusexecuteRequest1></soap:Body></soap:Envelope>";
        // Each of these wraps a single value in one element.
        SOAPPlate = "<PlateNo>{0}</PlateNo>";
        SOAPVIN = "<VinNo>{0}</VinNo>";

        // The {0} slot sits in different places in the two v3 envelopes: before UserId in the rego
        // request and after UserId in the VIN request. The two templates are therefore not
        // interchangeable.
        SOAPV3RequestRego = "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ns2=\"http://services.example/srvc/getregistrationstatus/v3_0/\"><soap:Header /><soap:Body><ns2:GetRegistrationStatusexecuteRequest1><CallerReference>001</CallerReference><OnBehalfOfUserId>tester</OnBehalfOfUserId>{0}<UserId>oakton</UserId></ns2:GetRegistrationStatusexecuteRequest1></soap:Body></soap:Envelope>";
        SOAPV3RequestVIN = "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ns2=\"http://services.example/srvc/getregistrationstatus/v3_0/\"><soap:Header /><soap:Body><ns2:GetRegistrationStatusexecuteRequest1><CallerReference>001</CallerReference><OnBehalfOfUserId>tester</OnBehalfOfUserId><UserId>oakton</UserId>{0}</ns2:GetRegistrationStatusexecuteRequest1></soap:Body></soap:Envelope>";
    }
}
