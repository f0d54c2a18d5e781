/*
 * Typed key-value settings store with lookup by default, existence check, single-key removal and
 * full clearing.
 */
namespace GARDANIA.RegoCheck.Core.Services
{
    public interface ISettingsService
    {
        void SetValue<T>(string key, T value);
        T GetValue<T>(string key, T defaultValue = default);
        bool ContainsKey(string key);
        void RemoveKey(string key);
        void ClearAllSettings();
    }
}
