/*
 * Captures a signature drawn on the pad, exports it as a PNG stream to an optional handler, then
 * closes the page. Accept and Cancel both end in the same close step, so the page leaves even when
 * nothing was handed off.
 */
using Altelor.App.Common;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Signature : ContentPage
    {
        /// <summary>
        /// May stay null; Accept then skips exporting and only closes the page.
        /// </summary>
        public ICapturedSignatureHandler SignatureHandler { get; set; }

        public Signature()
        {
            InitializeComponent();
        }

        #region Event Handler Methods

        private async void AcceptSignature_Clicked(object sender, EventArgs e)
        {
            if (SignatureHandler != null)
            {
                Stream image = await signaturePadView.GetImageStreamAsync(SignaturePad.Forms.SignatureImageFormat.Png);

                if (image != null)
                {
                    await SignatureHandler.HandleCapturedSignature(image);
                }
            }

            await GoBack();
        }

        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            await GoBack();
        }

        #endregion

        #region Helper Method

        private async Task GoBack()
        {
            // Modal pages are popped first; with both stacks empty the call does nothing.
            if (Navigation.ModalStack.Count > 0)
            {
                await Navigation.PopModalAsync(false);
            }
            else if (Navigation.NavigationStack.Count > 0)
            {
                await Navigation.PopAsync(false);
            }
        }

        #endregion
    }
}
