/*
 * Converts a bool binding value into one of two colours set on the converter, TrueColor or
 * FalseColor, and supports one-way bindings only.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace GARDANIA.RegoCheck.UI.Converters;

public class BooleanToColorConverter : IValueConverter
{
    public Color TrueColor { get; set; }
    public Color FalseColor { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value is cast straight to bool, so a null or non-bool value throws instead of
        // falling back to FalseColor.
        return (bool)value ? TrueColor : FalseColor;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
