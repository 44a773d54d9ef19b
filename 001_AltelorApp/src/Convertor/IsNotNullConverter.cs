/*
 * Bindings get true for any non-null value; ConvertBack always returns false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Altelor.App.Convertor
{
    public class IsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
