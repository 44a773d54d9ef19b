/*
 * Returns true only for a non-empty ICollection or array. Null and every other type give false,
 * which makes it the converse of EmptyConverter except for non-collection values.
 */
using System;
using Xamarin.Forms;

namespace Altelor.App.Convertor
{
    public class NotEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is System.Collections.ICollection collection && collection.Count > 0)
                return true;

            if (value is Array a && a.Length > 0)
                return true;

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
