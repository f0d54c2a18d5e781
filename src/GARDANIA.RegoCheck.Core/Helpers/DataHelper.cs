using System;

namespace GARDANIA.RegoCheck.Core.Helpers
{
    /// <summary>
    /// Conversions and fallbacks that return defaults instead of throwing.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Conversion method that ensures that no exceptions are thrown.
        /// </summary>
        /// <param name="value">The string to convert from</param>
        /// <param name="defaultValue">The value to return if the conversion fails, defaults to 0.</param>
        /// <returns>Expected int value or default value (defaults to 0).</returns>
        public static int ToInt(string value, int defaultValue = 0)
        {
            int resultValue;
            // Null, empty, or out-of-range text such as "99999999999" returns the default.
            if (int.TryParse(value, out resultValue))
            {
                return resultValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Conversion method that ensures that no exceptions are thrown.
        /// </summary>
        /// <param name="value">Bool as string to be converted</param>
        /// <returns>Bool value (returns default if not parsed, defaults to false.)</returns>
        public static bool ToBool(string value, bool defaultValue = false)
        {
            bool resultValue;
            if (bool.TryParse(value, out resultValue))
            {
                return resultValue;
            }
            return defaultValue;
        }
        /// <summary>
        /// Returns the default for null, empty or whitespace input; a null default becomes an empty
        /// string, so the result is never null.
        /// </summary>
        public static string CheckString(string value, string defaultValue = "")
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return defaultValue ?? String.Empty;
            }
            return value;
        }

        /// <summary>
        /// Only a null value falls back; a false value is returned as is.
        /// </summary>
        public static bool CheckBool(bool? value, bool? defaultValue = false)
        {
            if (!value.HasValue)
            {
                return defaultValue ?? false;
            }
            return value.Value;
        }

        /// <summary>
        /// Only a null value falls back; a zero value is returned as is.
        /// </summary>
        public static int CheckInt(int? value, int? defaultValue = 0)
        {
            if (!value.HasValue)
            {
                return defaultValue ?? 0;
            }
            return value.Value;
        }

    }
}
