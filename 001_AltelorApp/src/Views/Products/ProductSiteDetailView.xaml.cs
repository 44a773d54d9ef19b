/*
 * Adds a platform-specific toolbar entry that leads to product locations through the bound view
 * model's command. On Android it is a secondary menu item, and on iOS an overflow button opens an
 * action sheet. The view model is read from BindingContext at tap time, so UpdateBindings must run
 * before a tap.
 */
using Altelor.Core;
using Altelor.App.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace Altelor.App.Views.Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductSiteDetailView : ContentPage
    {
        public ProductSiteDetailView()
        {
            InitializeComponent();

            // Platforms other than Android and iOS get no toolbar entry.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    var productLocationsToolbarItem = new ToolbarItem()
                    {
                        Text = "Product Locations",
                        Priority = 0,
                        Order = ToolbarItemOrder.Secondary,
                        Command = new Command(() => ViewModel.ShowProductLocationCommand.Execute(null))
                    };
                    this.ToolbarItems.Add(productLocationsToolbarItem);
                    break;
                case Device.iOS:
                    var overflow = new ToolbarItem("Menu", "Buttons/Overflow.png", () => { }, ToolbarItemOrder.Primary, 0)
                    {
                        // Priority is one past the current item count, so with no items yet it is
                        // 1.
                        Priority = ToolbarItems.Count + 1
                    };
                    overflow.Clicked += async (s, e) =>
                    {
                        var result = await DisplayActionSheet("Menu", "Cancel", null, "Product Locations");
                        // Cancel or dismissing the sheet returns a different string, so nothing
                        // runs.
                        if (result == "Product Locations")
                            ViewModel.ShowProductLocationCommand.Execute(null);
                    };
                    this.ToolbarItems.Add(overflow);
                    break;
            }
        }

        /// <summary>
        /// The as-cast yields null when BindingContext holds another type.
        /// </summary>
        private ProductSiteDetailViewModel ViewModel => BindingContext as ProductSiteDetailViewModel;

        public void UpdateBindings(ProductSiteDetailViewModel productSiteViewModel)
        {
            this.BindingContext = productSiteViewModel;
        }
    }
}
