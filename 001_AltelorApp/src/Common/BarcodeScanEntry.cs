/*
 * Defines an Entry subtype for barcode input and a small holder pairing a scanned barcode with a
 * Handled flag.
 */
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public class BarcodeScanEntry : Entry
    {
        public BarcodeScanEntry()
        {
        }
    }

    public class BarcodeScanningValueBag
    {
        public string Barcode { get; set; }
        public bool Handled { get; set; }
    }
}
