/*
 * Shows a searchable list of locations and reports a tapped location to subscribers of OnSelected.
 * Searches come from the search bar, from scanned barcodes, and from each appearance of the page
 * with empty text. All of them go through SearchList, which sets the view model's search text,
 * awaits its load command, then toggles the no-data panel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.Functions;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.App.Common;

namespace Altelor.App.Views.Locations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationLookupView : ContentPage, IBarCodeHandler
    {
        public event EventHandler<DataEventArgs<Location>> OnSelected;

        public LocationLookupViewModel ViewModel => BindingContext as LocationLookupViewModel;

        public LocationLookupView()
        {
            InitializeComponent();

            this.BindingContext = new LocationLookupViewModel();

            // This runs on every appearance, so returning to the page replaces any earlier search
            // text with an empty one and reloads.
            this.Appearing += async (sender, e) =>
            {
                await SearchList(string.Empty);
            };
        }

        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            // remove leading back ticks (as sometimes are generated from the scanner).
            var searchText = valueBag.Barcode?.TrimStart('`');

            await SearchList(searchText, this.ViewModel.SelectedObject);
            // This is set only after the awaited search completes, so if the search throws, the
            // bag stays unhandled.
            valueBag.Handled = true;
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // The item is cast with "as", so a selection that is not a Location reaches
            // subscribers as null.
            OnSelected?.Invoke(this, new DataEventArgs<Location>(locationsListView.SelectedItem as Location));
        }

        public async Task SearchList(string searchText, IKey key = null)
        {
            this.ViewModel.SearchText = searchText;

            await this.ViewModel.ExecuteLoadItemsCommand();

            // This is checked after the awaited load so the panel matches the new results; zero
            // locations shows it.
            StkNoData.IsVisible = this.ViewModel.Locations.Count == 0;
        }

        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            await SearchList(((SearchBar)sender).Text, this.ViewModel.SelectedObject);
        }
    }
}
