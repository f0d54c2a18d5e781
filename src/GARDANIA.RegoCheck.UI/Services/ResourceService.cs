using Microsoft.Extensions.Configuration;
using System.Globalization;
using System.Resources;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.UI.Services;

/// <summary>
/// Provides resource management services for the application, including retrieving localized strings and configuration values.
/// </summary>
public class ResourceService : IResourceService
{
    /// <summary>
    /// The resource manager for accessing localized resources.
    /// </summary>
    private readonly ResourceManager _resourceManager;

    /// <summary>
    /// The current culture information.
    /// </summary>
    private readonly CultureInfo _cultureInfo;

    /// <summary>
    /// The configuration settings for the application.
    /// </summary>
    private IConfiguration _configuration;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceService"/> class.
    /// </summary>
    public ResourceService()
    {
        // The base name must match the embedded resource's namespace and file name, or every
        // lookup misses and returns "".
        _resourceManager = new ResourceManager($"GARDANIA.RegoCheck.UI.Resources.Localization.RegoCheck", typeof(App).Assembly);
        // The culture is captured once, so later culture changes are ignored by this instance.
        _cultureInfo = CultureInfo.CurrentCulture;
        _configuration = ServiceHelper.GetService<Microsoft.Extensions.Configuration.IConfiguration>();
    }

    /// <summary>
    /// Gets a localized string for the specified key.
    /// </summary>
    /// <param name="key">The key for the localized string.</param>
    /// <returns>The localized string, or an empty string if the key is not found.</returns>
    public string GetString(string key)
    {
        return _resourceManager.GetString(key, _cultureInfo) ?? string.Empty;
    }

    /// <summary>
    /// Gets a configuration value for the specified key, optionally within a group.
    /// </summary>
    /// <param name="key">The key for the configuration value.</param>
    /// <param name="fromGroup">The group the key belongs to, if any. If not provided, the key is accessed directly.</param>
    /// <returns>The configuration value, or an empty string if the key is not found.</returns>
    public string GetConfiguration(string key, string fromGroup = "")
    {
        string value = string.Empty;

        if (!string.IsNullOrEmpty(fromGroup))
        {
            // A missing group or key gives "" rather than null; the group is the parent section
            // path.
            value = _configuration.GetSection(fromGroup)[key] ?? "";
        }
        else
        {
            value = _configuration[key] ?? "";
        }

        return value;
    }
}
