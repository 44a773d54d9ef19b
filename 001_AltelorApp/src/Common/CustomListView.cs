/*
 * Creates a ListView that always uses element recycling and sets a fixed row height on Android and
 * iOS.
 */
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public class CustomListView : ListView
    {
        /// <summary>
        /// The caching strategy is passed to the base constructor because ListView accepts it only
        /// at construction. On other platforms RowHeight keeps its default.
        /// </summary>
        public CustomListView() : base(GetStrategy())
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                RowHeight = 90;
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                RowHeight = 70;
            }
        }

        static ListViewCachingStrategy GetStrategy()
        {
            return ListViewCachingStrategy.RecycleElement;
        }
    }
}
