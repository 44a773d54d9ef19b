/*
 * Binds decimal values to text and parses edited text back into a decimal.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Altelor.App.Convertor
{
    public class DecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (value != null)
            {
                // Uses decimal.ToString(), which follows the current thread culture and ignores
                // the culture argument. A null value yields an empty string.
                result = ((decimal)value).ToString();
            }

            return result;
        }

        /// <summary>
        /// Null stays null. Non-string, empty or unparsable input becomes 0, so invalid edits write
        /// zero to the source instead of failing.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            var valueString = value as string;

            if (string.IsNullOrEmpty(valueString))
                return decimal.Zero;

            if (decimal.TryParse(valueString, out decimal result))
                return result;

            return decimal.Zero;
        }
    }
}
