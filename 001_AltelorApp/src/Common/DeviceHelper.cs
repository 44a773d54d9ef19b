using System;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace Altelor.App.Common
{
    public static class DeviceHelper
    {
        public static bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// Opens the camera scanner over the page. A barcode read is handled like one from a
        /// hardware scanner: the screen gets it first, then the product lookup.
        /// </summary>
        public static async void CameraScan(Page page)
        {
            try
            {
                var scannerPage = new ZXingScannerPage();
                scannerPage.OnScanResult += result =>
                {
                    scannerPage.IsScanning = false;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await page.Navigation.PopModalAsync();
                        MessagingCenter.Send(new SyncStatus(), "ReceiveBarcodeText", result.Text);
                    });
                };
                await page.Navigation.PushModalAsync(scannerPage);
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Gives the barcode to the IBarCodeHandler on screen (the top modal page, else the page
        /// shown inside page). Returns true when that screen used it.
        /// </summary>
        public static async Task<bool> HandleScannedBarCode(Page page, string barcode)
        {
            var handler = GetBarCodeHandler(page?.Navigation.ModalStack.LastOrDefault() ?? page);
            if (handler == null) return false;

            var valueBag = new BarcodeScanningValueBag { Barcode = barcode };
            await handler.HandleScannedBarcode(valueBag);
            return valueBag.Handled;
        }

        private static IBarCodeHandler GetBarCodeHandler(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case IBarCodeHandler handler:
                        return handler;
                    case NavigationPage navigationPage:
                        page = navigationPage.CurrentPage;
                        break;
                    case MasterDetailPage masterDetailPage:
                        page = masterDetailPage.Detail;
                        break;
                    case ContentPage contentPage:
                        return contentPage.Content as IBarCodeHandler;
                    default:
                        return null;
                }
            }
        }
    }
}
