using Xamarin.Forms;

namespace Altelor.App.Common
{
    /// <summary>
    /// A row of the slide-out menu.
    /// </summary>
    public class MainNavigationItem : ViewCell
    {
    }
}
