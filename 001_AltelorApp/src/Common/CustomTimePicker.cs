/*
 * Declares a TimePicker subtype with no added behaviour of its own.
 */
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public class CustomTimePicker : TimePicker
    {
        public CustomTimePicker()
        {
        }
    }
}
