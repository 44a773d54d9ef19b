/*
 * Declares a SearchBar subtype with no added behaviour of its own.
 */
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public class CustomSearchBar : SearchBar
    {
        public CustomSearchBar()
        {
        }
    }
}
