/*
 * Handles completion of the manual quantity entry: once the location rule is met (validation off,
 * or the location label reads "Yes" or "Skipped"), it parses the text and compares its size with
 * the line's required each quantity. An equal quantity picks the line, a larger one is refused,
 * and a smaller one picks only after the user confirms. Any exception, including a non-numeric
 * entry, goes to AltelorMaster.ShowErrorMessage.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.SaleShipmentPicking
{
    public partial class SaleShipmentPickingLineDetailView : ContentPage, IBarCodeHandler
    {
        private async void TxtManualQtyScanned_Completed(object sender, EventArgs e)
        {
            try
            {
                if (!validateShipmentPickingLocation || ScannedLocationLabel.Text == "Yes" || ScannedLocationLabel.Text == "Skipped")
                {
                    if (!string.IsNullOrEmpty(ManualQtyScannedTextEntry.Text))
                    {
                        var saleShipmentLine = this.ViewModel.SaleShipmentLine;

                        // The sign comes from the unit quantity shipped, not the each quantity, so
                        // a negative line stores a negative manual quantity.
                        int direction = saleShipmentLine.UnitQuantityShipped < 0 ? -1 : 1;
                        // The entered sign is discarded, so "5" and "-5" both become -5 when
                        // UnitQuantityShipped is -2.
                        saleShipmentLine.ManualEachQuantityScanned = direction * Math.Abs(Convert.ToDecimal(ManualQtyScannedTextEntry.Text));

                        // Comparing magnitudes lets negative lines use the same rule: a stored -5
                        // against a required -6 gives 5 < 6 and leads to the confirmation prompt.
                        var qtyScanned = Math.Abs(saleShipmentLine.ManualEachQuantityScanned.GetValueOrDefault());
                        var qtyRequired = Math.Abs(saleShipmentLine.EachQuantityShipped);

                        if (qtyScanned == qtyRequired)
                        {
                            await PickSaleShipmentLine(saleShipmentLine.ManualEachQuantityScanned);

                        }
                        else if (qtyScanned > qtyRequired)
                        {
                            await DisplayAlert("Quantity Invalid", "Manual quantity entered is larger than the required quantity.", "OK");
                        }
                        else if (qtyScanned < qtyRequired)
                        {
                            var isContinue = await DisplayAlert("Warning", "Manual quantity is smaller than the required quantity, are you sure you want to continue?", "Yes", "No");
                            // Choosing "No" leaves the line unpicked.
                            if (isContinue)
                            {
                                await PickSaleShipmentLine(saleShipmentLine.ManualEachQuantityScanned);
                            }
                        }
                    }
                    else
                    {
                        await DisplayAlert("Quantity Required", "You must either scan the product or enter a manual quantity before continuing.", "OK");
                    }
                }
                else
                {
                    await DisplayAlert("Location Required", "You must either scan a location or click the skip button before continuing.", "OK");
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }

        }
    }
}
