/*
 * Hosts two frames side by side and forwards a scanned barcode to whatever views callers place in
 * them. The right frame's content gets the first chance, and the left frame's content is asked
 * only if the value bag is still not marked handled.
 */
using System;
using System.Threading.Tasks;

using Altelor.App.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListDetailFrame : StackLayout, IBarCodeHandler
    {
        public ListDetailFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Callers set this frame's Content, and that Content decides whether it receives barcodes.
        /// </summary>
        public Frame LeftNavigator
        {
            get
            {
                return this.leftNavigator;
            }
        }

        public Frame RightContent
        {
            get
            {
                return this.rightContent;
            }
        }

        public async Task HandleScannedBarcode( BarcodeScanningValueBag valueBag )
        {
            if( this.rightContent.Content is IBarCodeHandler handler)
            {
                await handler.HandleScannedBarcode(valueBag);
            }
            // Also reached when the right content is not a handler; if neither content is one, the
            // barcode is dropped.
            if(valueBag.Handled == false)
            {
                if (this.leftNavigator.Content is IBarCodeHandler handler2)
                {
                    await handler2.HandleScannedBarcode(valueBag);
                }
            }
        }
    }
}
