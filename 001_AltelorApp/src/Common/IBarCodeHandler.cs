using System.Threading.Tasks;

namespace Altelor.App.Common
{
    /// <summary>
    /// A screen that takes scanned barcodes; it sets valueBag.Handled when it used the barcode.
    /// </summary>
    public interface IBarCodeHandler
    {
        Task HandleScannedBarcode(BarcodeScanningValueBag valueBag);
    }
}
