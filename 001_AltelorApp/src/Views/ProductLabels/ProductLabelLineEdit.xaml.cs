/*
 * Edits a single product label line, using the view model passed in as its binding context, and
 * reacts to two MessagingCenter messages (a refresh request and a newly saved line) only while
 * this page is on top of the navigation stack.
 */
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Linq;
using Xamarin.Forms;

namespace Altelor.App.Views.ProductLabels
{
    public partial class ProductLabelLineEdit : ContentPage
    {
        public ProductLabelLineEdit(ProductLabelViewModel stockTakeViewModel)
        {
            InitializeComponent();

            // On iOS, frames in grid column 1 get a 10-unit left inset.
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                foreach (Frame item in GrdEdit.Children.OfType<Frame>().Where(l => Grid.GetColumn(l) == 1))
                {
                    item.Padding = new Thickness(10, 0, 0, 0);
                }
            }

            BindingContext = stockTakeViewModel;

            SubscribeMessages();

            var barcodeTap = new TapGestureRecognizer();
            PickerProduct.GestureRecognizers.Add(barcodeTap);

        }

        ProductLabelViewModel ViewModel => BindingContext as ProductLabelViewModel;

        void SubscribeMessages()
        {
            MessagingCenter.Subscribe<ProductLabelLineEdit , ProductLabelLine>(this, "PageRefersh", (sender,model) =>
            {
                // Checking the top of the stack stops hidden copies of this page from acting on
                // the broadcast.
                if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] == this)
                {
                    var context = (ProductLabelViewModel)this.BindingContext;
                    // Clearing and then reassigning the same view model makes every binding
                    // re-read it; setting the identical instance again would not notify them.
                    ClearValue(BindingContextProperty);
                    BindingContext = context;
                }
            });

            // Only messages sent by a ProductLabelViewModel reach this handler, and the saved line
            // becomes the view model's line under edit.
            MessagingCenter.Subscribe<ProductLabelViewModel, ProductLabelLine>(this, "ProductLabelLineSaveNew", (sender, model) =>
            {
                if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] == this)
                {                   
                    ((ProductLabelViewModel)this.BindingContext).EditProductLabelLine = model;
                }
            });


        }
    }
}
