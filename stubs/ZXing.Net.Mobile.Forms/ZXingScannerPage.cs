// Stand-in for the ZXing.Net.Mobile.Forms package, which no registry here serves: there is no
// camera; when the page appears it asks ZXingScannerPage.ScanProvider (set by tests) for the
// barcode in front of it and raises OnScanResult with it. Scan(text) raises it for a page on screen
// (the start program's scan command, or its next console line). Result and BarcodeFormat come from ZXing.Net.
using System;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? TryHarder { get; set; }
        public bool? AutoRotate { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);

        /// <summary>Gives the barcode in front of the camera when a scanner page appears; null: none.</summary>
        public static Func<string> ScanProvider { get; set; }

        public ZXingScannerPage(MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            Options = options ?? new MobileBarcodeScanningOptions();
            Content = customOverlay;
        }

        public event ScanResultDelegate OnScanResult;

        public MobileBarcodeScanningOptions Options { get; }
        public bool IsScanning { get; set; }
        public bool IsAnalyzing { get; set; } = true;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                var text = IsScanning ? ScanProvider?.Invoke() : null;
                if (text != null) Scan(text);
            });
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }

        /// <summary>Reads the barcode as the camera would, if the page is scanning. Format: the only
        /// PossibleFormats entry, else CODE_128.</summary>
        public void Scan(string text)
        {
            if (!IsScanning || !IsAnalyzing) return;
            var format = Options.PossibleFormats?.Count == 1 ? Options.PossibleFormats[0] : BarcodeFormat.CODE_128;
            Console.WriteLine($"[Scanner] {format} {text}");
            OnScanResult?.Invoke(new Result(text, Encoding.UTF8.GetBytes(text), null, format));
        }
    }
}
