/*
 * Turns a byte count into readable text by dividing by 1024 until the value drops below 1024 or
 * the unit reaches TB.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Altelor.App.Convertor
{
    public class FormatKbSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result = System.Convert.ToInt64(value);

            var order = 0;
            var sizes = new[] {"B", "KB", "MB", "GB", "TB"};

            while (result >= 1024 && order < sizes.Length - 1)
            {
                order++;
                result = result / 1024;
            }

            // For example, 1536 becomes 1.5 after one division and formats as "1.5 KB", while 5
            // formats as "5 B". The "0.#" pattern keeps at most one decimal place.
            return string.Format("{0:0.#} {1}", result, sizes[order]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
