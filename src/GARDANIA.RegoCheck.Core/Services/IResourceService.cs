/*
 * Looks up strings and configuration values by key, optionally within a named group.
 */
namespace GARDANIA.RegoCheck.Core.Services
{
    public interface IResourceService
    {
        string GetString(string key);
        string GetConfiguration(string key, string fromGroup = "");
    }
}
