/*
 * Yields true only when the bound value is a string containing some non-whitespace character.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Altelor.App.Convertor
{
    public class IsNotNullOrWhiteSpaceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values become null through the as cast, so they map to false.
            return !string.IsNullOrWhiteSpace(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
