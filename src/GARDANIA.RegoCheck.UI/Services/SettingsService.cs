/*
 * Persists settings in the platform Preferences store as strings: primitives and strings through
 * Convert.ToString, and any other type as JSON. GetValue reverses this, turning stored text back
 * into int, bool, string or double, or deserializing the JSON. It falls back to the given default
 * when the key is absent.
 */
using System.Text.Json;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.UI.Services
{
    public class SettingsService : ISettingsService
    {
        public void SetValue<T>(string key, T value)
        {
            // For example, SetValue("k", 30) stores "30" and SetValue("k", true) stores "True";
            // GetValue's Convert calls read both back.
            if (typeof(T).IsPrimitive || typeof(T) == typeof(string))
            {
                string stringValue = Convert.ToString(value);
                Preferences.Set(key, stringValue);
            }
            else
            {
                string jsonValue = JsonSerializer.Serialize(value);
                Preferences.Set(key, jsonValue);
            }
        }

        public T GetValue<T>(string key, T defaultValue = default)
        {
            T value = defaultValue;

            if (typeof(T).IsPrimitive || typeof(T) == typeof(string))
            {
                // The default is returned untouched when the key is missing; the Preferences.Get
                // fallback below only matters if the key disappears between the two calls.
                if (ContainsKey(key))
                {
                    string stringValue = Preferences.Get(key, Convert.ToString(defaultValue));

                    // Only int, bool, string and double are converted. Other primitives such as
                    // long or float keep the default even when a value is stored, and text that
                    // does not parse makes Convert throw.
                    if (typeof(T) == typeof(int))
                    {
                        value = (T)(object)Convert.ToInt32(stringValue);
                    }
                    else if (typeof(T) == typeof(bool))
                    {
                        value = (T)(object)Convert.ToBoolean(stringValue);
                    }
                    else if (typeof(T) == typeof(string))
                    {
                        value = (T)(object)stringValue;
                    }
                    else if (typeof(T) == typeof(double))
                    {
                        value = (T)(object)Convert.ToDouble(stringValue);
                    }
                }
            }
            else
            {
                string jsonValue = Preferences.Get(key, string.Empty);

                // A missing key reads as empty and yields the default; otherwise the stored JSON
                // is deserialized into T.
                if (!string.IsNullOrEmpty(jsonValue))
                {
                    value = JsonSerializer.Deserialize<T>(jsonValue);
                }
            }

            return value;

        }

        /// <summary>
        /// Obsolete.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public T GetTypedValue<T>(string key, T defaultValue = default)
        {
            // Reads through the typed Preferences.Get overloads instead of the string form that
            // SetValue writes; other types use the same JSON path as GetValue.
            if (typeof(T) == typeof(int))
            {
                return (T)(object)Preferences.Get(key, (int)(object)defaultValue);
            }
            else if (typeof(T) == typeof(bool))
            {
                return (T)(object)Preferences.Get(key, (bool)(object)defaultValue);
            }
            else if (typeof(T) == typeof(string))
            {
                return (T)(object)Preferences.Get(key, (string)(object)defaultValue);
            }
            else if (typeof(T) == typeof(double))
            {
                return (T)(object)Preferences.Get(key, (double)(object)defaultValue);
            }
            else
            {
                var jsonValue = Preferences.Get(key, string.Empty);

                return string.IsNullOrEmpty(jsonValue)
                    ? defaultValue
                    : JsonSerializer.Deserialize<T>(jsonValue);
            }
        }

        public bool ContainsKey(string key)
        {
            return Preferences.ContainsKey(key);
        }

        public void RemoveKey(string key)
        {
            Preferences.Remove(key);
        }

        public void ClearAllSettings()
        {
            // Clears the whole default Preferences store, not just the keys written through this
            // class.
            Preferences.Clear();
        }
    }
}
