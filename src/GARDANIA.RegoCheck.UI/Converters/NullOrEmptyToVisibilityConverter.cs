/*
 * Turns a binding value into a bool for visibility: a string is true when it is non-empty, and any
 * other value is true when it is not null.
 */
using System.Globalization;

namespace GARDANIA.RegoCheck.UI.Converters;

public class NullOrEmptyToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string strValue)
        {
            return !string.IsNullOrEmpty(strValue);
        }

        return value != null; // Returns true if the value is not null
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only false can be converted back, and it maps to null; true or a non-bool value throws.
        if (value is bool boolValue && !boolValue)
        {
            return null;
        }

        throw new NotImplementedException("ConvertBack is not implemented for NullOrEmptyToVisibilityConverter.");
    }
}
