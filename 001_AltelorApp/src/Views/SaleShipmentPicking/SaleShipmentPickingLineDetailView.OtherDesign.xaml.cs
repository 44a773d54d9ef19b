/*
 * Shows one sale-shipment picking line, with a list of outstanding lines and a location prompt,
 * and passes scanned barcodes to its view model. On appearing, the page sets the location labels,
 * copies the scanned each-quantity and syncs the lines per location for the product, then loads an
 * image. A scan hides the page and lets the view model process the barcode and resync. It then
 * either calls the view model's next-button action or shows the page again. Both paths share the
 * view model's IsPageReady flag and the busy indicator, and each catch block resets them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

using Altelor.App.Common;
using Altelor.App.Helpers;
using Altelor.App.ViewModels.SaleShipmentPicking;
using Altelor.Core.Entities;
using ZXing.Net.Mobile.Forms;
using Microsoft.AppCenter.Analytics;
using static Xamarin.Essentials.Permissions;
using Altelor.App.Resources;

namespace Altelor.App.Views.SaleShipmentPicking
{
    public partial class SaleShipmentPickingLineDetailView : ContentPage, IBarCodeHandler
    {
        public SaleShipmentPickingLineDetailView()
        {
            InitializeComponent();

            // The outstanding-lines template is built in code and assigned before the view model
            // becomes the binding context.
            OutstandingSaleShipmentLinesListView.ItemTemplate = CreateOutstandingSaleShipmentLineTemplate();

            BindingContext = new SaleShipmentPickingLineDetailViewModel();
        }

        /// <summary>
        /// Each cell stacks a product label bound to ProductIDWithName above a quantity label bound
        /// to QuantityWithPrice. Styles are set as dynamic resources, so they follow changes to the
        /// resource keys at runtime.
        /// </summary>
        private static DataTemplate CreateOutstandingSaleShipmentLineTemplate()
        {
            return new DataTemplate(() =>
            {
                var productLabel = new Label();
                productLabel.SetBinding(Label.TextProperty, "ProductIDWithName");
                productLabel.SetDynamicResource(VisualElement.StyleProperty, "SubListLine1Style");

                var quantityLabel = new Label();
                quantityLabel.SetBinding(Label.TextProperty, "QuantityWithPrice");
                quantityLabel.SetDynamicResource(VisualElement.StyleProperty, "SubListLine2Style");

                var cellLayout = new StackLayout();
                cellLayout.SetDynamicResource(VisualElement.StyleProperty, "SubListCellStyle");
                cellLayout.Children.Add(productLabel);
                cellLayout.Children.Add(quantityLabel);

                return new ViewCell { View = cellLayout };
            });
        }

        protected override async void OnAppearing()
        {
            try
            {
                using (await Loading.ShowAsync())
                {
                    base.OnAppearing();
                    ((SaleShipmentPickingLineDetailViewModel)BindingContext).IsPageReady = false;
                    // IsPageReady is cleared on the line above and stays false while loading, so
                    // ProcessClientActionFromBarCode ignores scans that arrive before the sync
                    // finishes.
                    PageBusy.ShowBusy();

                    // With no pick location, the page asks for a location and shows the skip
                    // button marked optional. Otherwise it shows the scanned location's name and
                    // hides the button.
                    if (((SaleShipmentPickingLineDetailViewModel)BindingContext).ShipmentToPickLocation == null)
                    {
                        ScannedLocationLabelLabel.Text = AppResources.resxEnterLocationListLabel;
                        ScannedLocationLabel.Text = string.Empty;
                        SkipLocationScanningButton.Text = string.Format("({0})", AppResources.resxOptionalLabel);
                        SkipLocationScanningButton.IsVisible = true;
                    }
                    else
                    {
                        ScannedLocationLabelLabel.Text = AppResources.resxLocationListLabel;
                        ScannedLocationLabel.Text = ((SaleShipmentPickingLineDetailViewModel)BindingContext).ScannedLocation.CompanyLocationNoName;
                        SkipLocationScanningButton.Text = string.Empty;
                        SkipLocationScanningButton.IsVisible = false;
                    }


                    ((SaleShipmentPickingLineDetailViewModel)BindingContext).EachQuantityScanned = ((SaleShipmentPickingLineDetailViewModel)BindingContext).ScannedEachQuantity;

                    // The page is marked ready only after this sync, and the image is fetched
                    // after the busy indicator is hidden, so scanning is not held up by the image.
                    await ((SaleShipmentPickingLineDetailViewModel)BindingContext).SaleShipmentLinesPerLocationForProductIDSync();

                    ((SaleShipmentPickingLineDetailViewModel)BindingContext).IsPageReady = true;
                    PageBusy.HideBusy();

                    await ((SaleShipmentPickingLineDetailViewModel)BindingContext).RetrieveImage();

                    ScrollView.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                // The page is made visible and ready again so that a failure during loading does
                // not leave it locked and hidden.
                ScrollView.IsVisible = true;
                ((SaleShipmentPickingLineDetailViewModel)BindingContext).IsPageReady = true;
                PageBusy.HideBusy();
                Logging.LogException(ex);
                Logging.DisplayErrorMessage(ex);
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                // The view model clears the list selection each time the page leaves the screen.
                base.OnDisappearing();

                ((SaleShipmentPickingLineDetailViewModel)BindingContext).RemoveListViewItemSelection();
            }
            catch (Exception ex)
            {
                Logging.LogException(ex);
                Logging.DisplayErrorMessage(ex);
            }
        }

        public async Task ProcessClientActionFromBarCode(string barCode)
        {
            try
            {
                if (((SaleShipmentPickingLineDetailViewModel)BindingContext) != null)
                {
                    // Scans are dropped while the page is not ready, and this includes a second
                    // scan that arrives while the previous one is still being processed.
                    if (((SaleShipmentPickingLineDetailViewModel)BindingContext).IsPageReady)
                    {
                        ScrollView.IsVisible = false;

                        ((SaleShipmentPickingLineDetailViewModel)BindingContext).IsPageReady = false;
                        PageBusy.ShowBusy();

                        using (await Loading.ShowAsync())
                        {
                            await ((SaleShipmentPickingLineDetailViewModel)BindingContext).ProcessClientActionFromBarCode(barCode);

                            await ((SaleShipmentPickingLineDetailViewModel)BindingContext).SaleShipmentLinesPerLocationForProductIDSync();

                            ((SaleShipmentPickingLineDetailViewModel)BindingContext).IsPageReady = true;
                            PageBusy.HideBusy();   
                        }

                        // Only the first scanned item is checked. For example, a quantity of 3
                        // with a current line per location calls NextButtonAction and leaves the
                        // page hidden, while a quantity of 0 or no current line makes the page
                        // visible again.
                        var picked = ((SaleShipmentPickingLineDetailViewModel)BindingContext).ProductQuantityPerBarCodeScannedItems.FirstOrDefault();
                        if (picked != null && picked.Quantity > 0 && ((SaleShipmentPickingLineDetailViewModel)BindingContext).CurrentSaleShipmentLinePerLocation != null)
                            await ((SaleShipmentPickingLineDetailViewModel)BindingContext).NextButtonAction();
                        else
                            ScrollView.IsVisible = true;
                        }

                        // The image is fetched again after every accepted scan, whichever branch
                        // ran above.
                        await ((SaleShipmentPickingLineDetailViewModel)BindingContext).RetrieveImage();
                    }
            }
            catch (Exception ex)
            {
                // The catch block restores visibility, the ready flag and the busy indicator, so a
                // failed scan does not block later scans.
                ScrollView.IsVisible = true;
                ((SaleShipmentPickingLineDetailViewModel)BindingContext).IsPageReady = true;
                PageBusy.HideBusy();
                Logging.LogException(ex);
                Logging.DisplayErrorMessage(ex);
            }
        }
    }
}
