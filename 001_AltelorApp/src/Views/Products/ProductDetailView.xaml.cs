/*
 * Shows one product's details and their related lists, and loads each site's stock on hand in the
 * background. A caller passes a view model to UpdateBindings, which sets the binding context and
 * then fills the labels and lists through UpdateDetails; the ViewModel property reads that binding
 * context back. Site rows first appear as placeholders and are replaced when the download finishes
 * on the UI context. PopulateToolbarItems adds the related-view menu to the owning page, and
 * tapping a price level, supplier or site pushes a new detail view bound to that row.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Altelor.App.Views.Products
{
    public partial class ProductDetailView : ScrollView, IDetailView
    {
        #region Constructor and Destructor

        public ProductDetailView()
        {
            InitializeComponent();
        }

        #endregion

        #region Instance Properties

        public Page Owner { get; set; }

        public string Title => "Product";

        public View View => this;

        BaseViewModel IDetailView.ViewModel => ViewModel;

        /// <summary>
        /// Null until a ProductDetailViewModel is set as BindingContext; the toolbar lambdas use ?.
        /// on it for this reason.
        /// </summary>
        private ProductDetailViewModel ViewModel => BindingContext as ProductDetailViewModel;

        #endregion

        #region Instance Methods

        /// <summary>
        /// Wraps the tapped row's underlying ProductPriceLevel in a new view model and binds the
        /// detail view before pushing it, so the page opens already populated.
        /// </summary>
        public async void OnPriceLevelItemSelected(object sender, ItemTappedEventArgs args)
        {
            var listItem = args.Item as ProductPriceLevelDisplay;
            if (listItem != null)
            {
                var viewModel = new ProductPriceLevelViewModel { SelectedProductPriceLevel = listItem.ProductPriceLevel };
                var productPriceLevelDetailsView = new ProductPriceLevelDetailView();
                productPriceLevelDetailsView.UpdateBindings(viewModel);
                await Navigation.PushAsync(productPriceLevelDetailsView);
            }
        }

		/// <summary>
		/// Platforms other than Android and iOS get no menu items.
		/// </summary>
		public void PopulateToolbarItems(Page page)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    BuildAndroidMenus(page);
                    break;
                case Device.iOS:
                    BuildiOSMenus(page);
                    break;
            }
        }

        /// <summary>
        /// Reads the HIDE-NONTRADING-PRODUCTSITE flag first, then delegates; a view model of
        /// another type casts to null.
        /// </summary>
        public async Task UpdateBindings(BaseViewModel viewModel) => UpdateBindings(viewModel as ProductDetailViewModel, await SystemReferenceHelper.GetBooleanAsync("HIDE-NONTRADING-PRODUCTSITE"));

        /// <summary>
        /// BindingContext must be set before UpdateDetails, because UpdateDetails reads the price
        /// levels, suppliers and sites through the ViewModel property.
        /// </summary>
        public void UpdateBindings(ProductDetailViewModel productViewModel, bool hideNonTradingSite)
        {
            BindingContext = productViewModel;
            UpdateDetails(productViewModel.SelectedProduct, hideNonTradingSite);
            // An empty property name tells bindings that every property may have changed, so all
            // of them refresh.
            ViewModel.OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Secondary items go to the Android overflow menu; each passes the key that
        /// ShowRelatedViews expects.
        /// </summary>
        private void BuildAndroidMenus(Page page)
        {
            var menus = page.ToolbarItems;
            menus.Add(new ToolbarItem("Alternate IDs", string.Empty, () => ViewModel?.ShowRelatedViews.Execute("Alternate"), ToolbarItemOrder.Secondary, 0));
            menus.Add(new ToolbarItem("Associated Products", string.Empty, () => ViewModel?.ShowRelatedViews.Execute("Association"), ToolbarItemOrder.Secondary, 0));
            menus.Add(new ToolbarItem("Kit Items", string.Empty, () => ViewModel?.ShowRelatedViews.Execute("KitItem"), ToolbarItemOrder.Secondary, 0));
            menus.Add(new ToolbarItem("Parts", string.Empty, () => ViewModel?.ShowRelatedViews.Execute("Part"), ToolbarItemOrder.Secondary, 0));
            menus.Add(new ToolbarItem("Notes", string.Empty, () => ViewModel?.ShowRelatedViews.Execute("Note"), ToolbarItemOrder.Secondary, 0));
            menus.Add(new ToolbarItem("Image", string.Empty, () => ViewModel?.ShowRelatedViews.Execute("Image"), ToolbarItemOrder.Secondary, 0));
        }

        private void BuildiOSMenus(Page page)
        {
            var menus = page.ToolbarItems;
            // The item's own action is empty because the work is done in Clicked; Priority of
            // Count + 1 orders it after the items already on the page.
            var toolbarItem = new ToolbarItem("Menu", "Buttons/Overflow.png", () => { }, ToolbarItemOrder.Primary, 0) { Priority = menus.Count + 1 };
            toolbarItem.Clicked += async (s, e) =>
            {
                // The Image option is offered only while the device is connected.
                var result = DeviceHelper.IsConnected
                    ? await page.DisplayActionSheet("Menu", "Cancel", null, "Alternate IDs", "Associated Products", "Kit Items", "Parts", "Notes", "Image")
                    : await page.DisplayActionSheet("Menu", "Cancel", null, "Alternate IDs", "Associated Products", "Kit Items", "Parts", "Notes");

                // Cancel, or dismissing the sheet, yields a result that matches no case, so
                // nothing runs.
                if (ViewModel != null)
                {
                    switch (result)
                    {
                        case "Alternate IDs":
                            ViewModel.ShowRelatedViews.Execute("Alternate");
                            break;
                        case "Associated Products":
                            ViewModel.ShowRelatedViews.Execute("Association");
                            break;
                        case "Kit Items":
                            ViewModel.ShowRelatedViews.Execute("KitItem");
                            break;
                        case "Parts":
                            ViewModel.ShowRelatedViews.Execute("Part");
                            break;
                        case "Notes":
                            ViewModel.ShowRelatedViews.Execute("Note");
                            break;
                        case "Image":
                            ViewModel.ShowRelatedViews.Execute("Image");
                            break;
                    }
                }
            };

            menus.Add(toolbarItem);
        }

        /// <summary>
        /// Clearing the selection keeps site rows from staying highlighted.
        /// </summary>
        private void ProductSitesList_ItemSelected(object sender, SelectedItemChangedEventArgs e) => ((ListView)sender).SelectedItem = null;

        private void UpdateDetails(Product product, bool hideNonTradingSite)
        {
            if (product != null)
            {
                // A default DateTime or any date in year 1900 shows as blank; otherwise it is
                // formatted day first, e.g. 2 March 2021 becomes 02/03/2021.
                LblLastOrdered.Text = product.LastOrdered == default(DateTime) || product.LastOrdered.Year == 1900 ? string.Empty : product.LastOrdered.ToString("dd/MM/yyyy");
                LblLastReceived.Text = product.LastReceived == default(DateTime) || product.LastReceived.Year == 1900 ? string.Empty : product.LastReceived.ToString("dd/MM/yyyy");
                LblLastShipped.Text = product.LastShipped == default(DateTime) || product.LastShipped.Year == 1900 ? string.Empty : product.LastShipped.ToString("dd/MM/yyyy");

                // Each price reads as ex-tax then inc-tax in the current culture's currency, e.g.
                // "$10.00 ex / $11.00 inc" under en-US.
                ProductPriceLevelListView.ItemsSource = ViewModel.ProductPriceLevels.Select(l => new ProductPriceLevelDisplay { ProductPriceLevel = l, ProductPrice = $"{l.CalculatedUnitPriceExTax:C}{" ex / "}{ l.CalculatedUnitPriceIncTax:C}{" inc"}"}).ToList();
                NoPriceLevelData.IsVisible = !ViewModel.ProductPriceLevels.Any();
                // Heights are recomputed after every ItemsSource change so each list is sized to
                // match its current rows.
                ProductPriceLevelListView.HeightRequest = ViewHelper.GetHeight<ProductPriceLevelDisplay>(ProductPriceLevelListView);

                ListProductSupplier.ItemsSource = ViewModel.ProductSuppliers;
                NoSupplierData.IsVisible = !ViewModel.ProductSuppliers.Any();
                ListProductSupplier.HeightRequest = ViewHelper.GetHeight<ProductSupplier>(ListProductSupplier);

                // Placeholder rows show "Loading QOH..." until stock arrives; non-trading sites
                // are left out when the flag is set.
                var items = new List<ProductSiteDisplay>(); (hideNonTradingSite ? ViewModel.ProductSites.Where(i => !i.Site.IsNonTrading).ToList() : ViewModel.ProductSites.ToList()).ForEach(p => items.Add(new ProductSiteDisplay() { ProductSite = p, Site = p.Site, QuantityDisplay = "Loading QOH...", LocationDisplay = string.Empty }));
                ProductSitesList.IsVisible = true;
                ErrorLoadingProductSitesLabel.IsVisible = false;
                ProductSitesList.ItemsSource = items;
                ProductSitesList.HeightRequest = ViewHelper.GetHeight<ProductSiteDisplay>(ProductSitesList);

                // The continuation runs on the context captured here, so UpdateDetails must be
                // called from the UI thread for the control updates below to be valid.
                ProductHelper.DownloadProductSitesByProductAsync(product).ContinueWith(task =>
                {
                    try
                    {
                        // task.Result throws if the download failed, which sends control to the
                        // catch. Quantities round to whole numbers, e.g. 12.6 shows as 13, and a
                        // missing primary location shows "Empty".
                        items = new List<ProductSiteDisplay>(); task.Result.ForEach(l => items.Add(new ProductSiteDisplay { ProductSite = l, Site = l.Site, QuantityDisplay = $"QOH: {l.QuantityOnHand:0}  |  Net QOH: {l.NetQuantityOnHand:0}", LocationDisplay = $"Primary Location: {l.PrimaryLocation?.Code ?? "Empty"}" }));
                        ProductSitesList.ItemsSource = items;
                        NoSiteData.IsVisible = items.Count == 0;
                        ProductSitesList.HeightRequest = ViewHelper.GetHeight<ProductSiteDisplay>(ProductSitesList);
                    }
                    catch (Exception)
                    {
                        // On failure the site list is swapped for the error label before the
                        // exception is rethrown.
                        ProductSitesList.IsVisible = false;
                        ErrorLoadingProductSitesLabel.IsVisible = true;
                        throw;
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
                // The main details become visible right away, without waiting for the stock
                // download.
                StkMainDetails.IsVisible = true;
            }
        }

        /// <summary>
        /// Opens the tapped site's stock figures, from which its bin locations can be listed.
        /// </summary>
        public async void OnProductSiteItemSelected(object sender, ItemTappedEventArgs args)
        {
            var listItem = args.Item as ProductSiteDisplay;
            if (listItem?.ProductSite != null)
            {
                var viewModel = new ProductSiteDetailViewModel { CurrentNavigation = Navigation, SelectedProductSite = listItem.ProductSite };
                var productSiteDetailView = new ProductSiteDetailView();
                productSiteDetailView.UpdateBindings(viewModel);
                await Navigation.PushAsync(productSiteDetailView);
            }
        }

        /// <summary>
        /// Like the price-level tap, this binds a new view model around the tapped supplier before
        /// pushing its detail view.
        /// </summary>
        public async void OnProductSupplierItemSelected(object sender, ItemTappedEventArgs args)
        {
            var listItem = args.Item as ProductSupplier;
            if (listItem != null)
            {
                var viewModel = new ProductSupplierViewModel { SelectedProductSupplier = listItem };
                var productSupplierDetailsView = new ProductSupplierDetailView();
                productSupplierDetailsView.UpdateBindings(viewModel);
                await Navigation.PushAsync(productSupplierDetailsView);
            }
        }

        #endregion
    }
}
