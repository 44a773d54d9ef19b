/*
 * Declares a Label subtype with no added behaviour of its own.
 */
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public class CustomLookupLabel : Label
    {
        public CustomLookupLabel()
        {

        }
    }
}
