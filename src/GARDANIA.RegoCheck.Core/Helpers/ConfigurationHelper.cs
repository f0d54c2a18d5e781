/*
 * Reads the app's settings from a JSON resource embedded in an assembly into an AppConfig, and can
 * lay one AppConfig over another field by field. LoadAppSettings builds the resource name from the
 * assembly's short name plus a file name, reads the whole stream and deserializes it with
 * System.Text.Json. MergeConfigurations takes a base config and an environment config. Through the
 * DataHelper Check methods it keeps each environment value that is set and otherwise falls back to
 * the base value.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Helpers
{
    /// <summary>
    /// Static with no fields, so every LoadAppSettings call reads and parses the embedded resource
    /// again.
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Provide basic settings from an appsettings.json
        /// Loads a settings resource that is embedded with the given assembly.
        /// Default resource is "appsettings.json".
        /// Default assembly is the executing assembly. 
        /// </summary>
        /// <param name="name">The name of the  full resource eg appsettings.debug.json</param>
        /// <param name="assembly">The assembly containing the given resources</param>
        /// <exception cref="InvalidOperationException">If the resource cannot be loaded</exception>
        /// <returns></returns>
        public static AppConfig LoadAppSettings(Assembly assembly = null, string name = "")
        {
            // With no assembly passed, GetExecutingAssembly returns the assembly holding this
            // code, so settings embedded in another assembly need that assembly passed in.
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }
            // Null, empty and whitespace-only names all count as not given, so the default file
            // name is used.
            if (string.IsNullOrWhiteSpace(name))
            {
                name = "appsettings.json";
            }
            // The lookup name is the assembly short name, a dot, then the file name; for an
            // assembly named A.Core and the default name it is A.Core.appsettings.json.
            var resourceName = $"{assembly.GetName().Name}.{name}";

            // This instance is always replaced below, either by the parse result or by the
            // fallback when parsing yields null.
            AppConfig resultConfig = new AppConfig();

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                // A missing resource gives a null stream, which is turned into an
                // InvalidOperationException naming the resource before any reader is built.
                using (StreamReader reader = new StreamReader(stream ?? throw new InvalidOperationException($"Resource {resourceName} not found.")))
                {
                    string json = reader.ReadToEnd();
                    // A body holding only the JSON literal null deserializes to null, so an empty
                    // AppConfig is used instead; malformed JSON throws a JsonException out of this
                    // method.
                    resultConfig = JsonSerializer.Deserialize<AppConfig>(json) ?? new AppConfig();
                }
            }

            return resultConfig;
        }

        /// <summary>
        /// Merge two configurations objects
        /// </summary>
        /// <param name="baseConfig"></param>
        /// <param name="environmentConfig"></param>
        /// <returns></returns>
        private static AppConfig MergeConfigurations(AppConfig baseConfig, AppConfig environmentConfig)
        {
            // The merged values go into a new object rather than into baseConfig, though the
            // environment config still gets empty sections filled in below.
            AppConfig result = new AppConfig();

            // With no environment config, the base object itself is returned, not a copy.
            if (environmentConfig == null)
            {
                return baseConfig;
            }

            // An absent section on the environment side is replaced by an empty one on that object
            // itself, so each field read from it below falls back to the base value.
            if (environmentConfig.Urls == null)
            {
                environmentConfig.Urls = new UrlsConfig();
            }
            result.Urls = new UrlsConfig();

            // CheckString keeps the environment value unless it is null, empty or whitespace, then
            // takes the base value, and turns a null base into an empty string; an environment
            // value of " " with a base of null gives "".
            result.Urls.TermsOfUseUrl = DataHelper.CheckString(environmentConfig.Urls?.TermsOfUseUrl, baseConfig.Urls?.TermsOfUseUrl);
            result.Urls.TermsOfUseInstallUrl = DataHelper.CheckString(environmentConfig.Urls?.TermsOfUseInstallUrl, baseConfig.Urls?.TermsOfUseInstallUrl);
            result.Urls.OnlineServicesUrl = DataHelper.CheckString(environmentConfig.Urls?.OnlineServicesUrl, baseConfig.Urls?.OnlineServicesUrl);
            result.Urls.IamRulesUrl = DataHelper.CheckString(environmentConfig.Urls?.IamRulesUrl, baseConfig.Urls?.IamRulesUrl);
            result.Urls.AndroidUpdateUrl = DataHelper.CheckString(environmentConfig.Urls?.AndroidUpdateUrl, baseConfig.Urls?.AndroidUpdateUrl);
            result.Urls.TncRenewNowUrl = DataHelper.CheckString(environmentConfig.Urls?.TncRenewNowUrl, baseConfig.Urls?.TncRenewNowUrl);
            result.Urls.AppStoreUpdateUrl = DataHelper.CheckString(environmentConfig.Urls?.AppStoreUpdateUrl, baseConfig.Urls?.AppStoreUpdateUrl);
            result.Urls.CoiReminderUrl = DataHelper.CheckString(environmentConfig.Urls?.CoiReminderUrl, baseConfig.Urls?.CoiReminderUrl);
            result.Urls.AppVersionUrl = DataHelper.CheckString(environmentConfig.Urls?.AppVersionUrl, baseConfig.Urls?.AppVersionUrl);
            result.Urls.RegoCheckServiceUrl = DataHelper.CheckString(environmentConfig.Urls?.RegoCheckServiceUrl, baseConfig.Urls?.RegoCheckServiceUrl);
            result.Urls.AppMessageServiceUrl = DataHelper.CheckString(environmentConfig.Urls?.AppMessageServiceUrl, baseConfig.Urls?.AppMessageServiceUrl);


            // The settings section is merged the same way as the URLs: a fresh section on the
            // result, and an empty one patched onto a null environment section.
            result.Settings = new SettingsConfig();
            if (environmentConfig.Settings == null)
            {
                environmentConfig.Settings = new SettingsConfig();
            }
            result.Settings.ReminderLeadtimeKey = DataHelper.CheckString(environmentConfig.Settings?.ReminderLeadtimeKey, baseConfig.Settings?.ReminderLeadtimeKey);
            result.Settings.ReminderTimeKey = DataHelper.CheckString(environmentConfig.Settings?.ReminderTimeKey, baseConfig.Settings?.ReminderTimeKey);
            result.Settings.COIReminderLeadtimeKey = DataHelper.CheckString(environmentConfig.Settings?.COIReminderLeadtimeKey, baseConfig.Settings?.COIReminderLeadtimeKey);
            result.Settings.COIReminderTimeKey = DataHelper.CheckString(environmentConfig.Settings?.COIReminderTimeKey, baseConfig.Settings?.COIReminderTimeKey);
            result.Settings.AcceptedTermsKey = DataHelper.CheckString(environmentConfig.Settings?.AcceptedTermsKey, baseConfig.Settings?.AcceptedTermsKey);

            // CheckBool and CheckInt fall back to the base value only when the environment value
            // is null, so an explicit false or 0 there wins; when both sides are null the result
            // is false or 0.
            result.Settings.AcceptedTermsDefaultValue = DataHelper.CheckBool(environmentConfig.Settings?.AcceptedTermsDefaultValue, baseConfig.Settings?.AcceptedTermsDefaultValue);
            result.Settings.COIReminderTimeDefaultValue = DataHelper.CheckInt(environmentConfig.Settings?.COIReminderTimeDefaultValue, baseConfig.Settings?.COIReminderTimeDefaultValue);
            result.Settings.COIReminderLeadtimeDefaultValue = DataHelper.CheckInt(environmentConfig.Settings?.COIReminderLeadtimeDefaultValue, baseConfig.Settings?.COIReminderLeadtimeDefaultValue);
            result.Settings.ReminderTimeDefaultValue = DataHelper.CheckInt(environmentConfig.Settings?.ReminderTimeDefaultValue, baseConfig.Settings?.ReminderTimeDefaultValue);
            result.Settings.ReminderLeadtimeDefaultValue = DataHelper.CheckInt(environmentConfig.Settings?.ReminderLeadtimeDefaultValue, baseConfig.Settings?.ReminderLeadtimeDefaultValue);

            if (environmentConfig.AppCenter == null)
            {
                environmentConfig.AppCenter = new AppCenterConfig();
            }
            // Each platform's AppSecret is merged like the strings above; a null platform entry on
            // both sides yields an empty string, never null.
            result.AppCenter = new AppCenterConfig
            {
                Android = new PlatformConfig { AppSecret = DataHelper.CheckString(environmentConfig.AppCenter?.Android?.AppSecret, baseConfig.AppCenter?.Android?.AppSecret) },
                iOS = new PlatformConfig { AppSecret = DataHelper.CheckString(environmentConfig.AppCenter?.iOS?.AppSecret, baseConfig.AppCenter?.iOS?.AppSecret) }
            };

            return result;
        }
    }
}
