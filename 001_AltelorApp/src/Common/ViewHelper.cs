/*
 * Builds Xamarin.Forms pages from list-view and detail-view types. On tablet and desktop it makes
 * one page with the list on the left and a detail pane on the right that is refilled in place on
 * each selection. On other idioms it makes a list page that pushes a new detail page per
 * selection. Two static flags are shared by every generated page: one ignores selections while
 * another is loading, and one forces the next split page to repeat its first search. The class
 * also builds the role-based menu, platform image paths, time strings, list heights and
 * product-detail navigation.
 */
using Acr.UserDialogs;
using Altelor.App.ViewModel;
using Altelor.App.Views;
using Altelor.App.Views.ProductLabels;
using Altelor.App.Views.Stocktakes;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public static class ViewHelper
    {
        #region Members
        /// <summary>
        /// Shared by every page made here. While one selection handler is awaiting, taps on any
        /// generated page are ignored rather than queued.
        /// </summary>
        private static bool isLoading = false;
        /// <summary>
        /// Set by ClearInitialization and consumed by the first split page whose Appearing handler
        /// runs. That page resets its list's Initialized flag and clears this flag, so only one
        /// page reacts.
        /// </summary>
        private static bool clearInitialization = false;
        #endregion

        #region Generate Page
        public static Page GeneratePage<TL, TD, TV>(IKey selectedObject)
        {
            // TL is created through its parameterless constructor. If it does not implement
            // IListView, a null list view is passed on.
            return GeneratePage<TD, TV>(Activator.CreateInstance(typeof(TL)) as IListView, selectedObject);
        }

        /// <summary>
        /// On tablet or desktop a page is always returned. On other idioms the result is null when
        /// listView is null.
        /// </summary>
        public static Page GeneratePage<TD, TV>(IListView listView, IKey selectedObject)
        {
            Page page = null;
            if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                ContentPage listDetailPage = new ContentPage();
                ListDetailFrame content = new ListDetailFrame();
                Frame leftPanel = content.LeftNavigator;
                // The detail view is created once and reused for every selection on this page.
                IDetailView detailView = Activator.CreateInstance(typeof(TD)) as IDetailView;
                if (listView != null)
                {
                    listView.Page = listDetailPage;
                    listView.OnSelected += async (sender, e) =>
                      {
                          if (isLoading) return;
                          try
                          {
                              isLoading = true;
                              UserDialogs.Instance.HideLoading();
                              UserDialogs.Instance.ShowLoading("Loading...", AltelorApplication.DefaultMaskType);

                              if (detailView != null)
                              {
                                  // Reuses the view model already on the detail view, or creates a
                                  // TV when there is none. Navigation and the selected object are
                                  // set before LoadChildItems so the load sees the new selection,
                                  // and bindings are updated only after it finishes.
                                  BaseViewModel viewModel = detailView.ViewModel ?? Activator.CreateInstance(typeof(TV)) as BaseViewModel;
                                  if (viewModel != null)
                                  {
                                      viewModel.CurrentNavigation = listDetailPage.Navigation;
                                      viewModel.SelectedObject = e.Data as IKey;
                                      await viewModel.LoadChildItems();
                                      await detailView.UpdateBindings(viewModel);
                                      content.RightContent.Content = detailView.View;
                                  }
                              }
                          }
                          catch (Exception ex)
                          {
                              AltelorMaster.ShowErrorMessage(ex);
                          }
                          finally
                          {
                              UserDialogs.Instance.HideLoading();
                              isLoading = false;
                          }
                      };

                    listView.PopulateToolbarItems(listDetailPage);
                    leftPanel.Content = listView.View;

                    if (detailView != null)
                    {
                        detailView.Owner = listDetailPage;
                        detailView.PopulateToolbarItems(listDetailPage);
                        // The detail pane is shown before any item is selected.
                        content.RightContent.Content = detailView.View;
                    }

                    listDetailPage.Title = listView.PageTitle;
                }

                listDetailPage.Appearing += async (sender, e) =>
                {
                    try
                    {
                        if (clearInitialization && listView != null)
                        {
                            listView.Initialized = false;
                            clearInitialization = false;
                        }
                        // OnAppearing and the selected-item event run on every appearance. The
                        // initial SearchList with empty text and selectedObject runs only on the
                        // first appearance, or after ClearInitialization.
                        if (listView != null) await listView.OnAppearing();
                        if (listView != null && !listView.Initialized)
                        {
                            if (listView != null) await listView.SearchList(string.Empty, selectedObject);
                            if (listView != null) listView.Initialized = true;
                        }
                        listView?.RaiseSelectedItemChangedEvent();
                    }
                    catch (Exception ex)
                    {
                        AltelorMaster.ShowErrorMessage(ex);
                    }
                };

                listDetailPage.Content = content;
                page = listDetailPage;
            }
            else if (listView != null)
            {
                // Phone path: the list page itself gets the list view's View and title.
                ContentPage listPage = new ContentPage
                {
                    Content = listView.View,
                    Title = listView.PageTitle
                };

                listView.Page = listPage;
                listView.OnSelected += async (sender, e) =>
                {
                    if (isLoading) return;
                    try
                    {
                        isLoading = true;
                        // A fresh TV and a fresh detail page are made for every selection, with no
                        // loading indicator. isLoading clears only after the push completes.
                        BaseViewModel viewModel = Activator.CreateInstance(typeof(TV)) as BaseViewModel;
                        Page childPage = GenerateDetailPage<TD>(e.Data as IKey, listPage.Navigation, viewModel);
                        await listPage.Navigation.PushAsync(childPage);
                    }
                    catch (Exception ex)
                    {
                        AltelorMaster.ShowErrorMessage(ex);
                    }
                    finally
                    {
                        isLoading = false;
                    }
                };

                listPage.Appearing += async (sender, e) =>
                {
                    try
                    {
                        await listView.OnAppearing();
                        // Unlike the split page, this list searches again on every appearance.
                        await listView.SearchList(string.Empty, selectedObject);

                    }
                    catch (Exception ex)
                    {
                        AltelorMaster.ShowErrorMessage(ex);
                    }
                };

                listView.PopulateToolbarItems(listPage);
                page = listPage;
            }

            return page;
        }

        /// <summary>
        /// When TD implements IDetailView, it is wrapped in a ContentPage whose data loads on
        /// Appearing. StocktakeEditView and ProductLabelEditView are built directly around the
        /// matching view model instead. In any other case, including a view model of the wrong
        /// type, an empty ContentPage is returned.
        /// </summary>
        public static Page GenerateDetailPage<TD>(IKey @object, INavigation navigation, BaseViewModel viewModel)
        {
            ContentPage detailsPage = new ContentPage();
            IDetailView detailView = Activator.CreateInstance(typeof(TD)) as IDetailView;
            if (detailView != null)
            {
                detailView.Owner = detailsPage;
                if (viewModel != null)
                {
                    viewModel.CurrentNavigation = navigation;
                    viewModel.SelectedObject = @object;
                }
                detailView.PopulateToolbarItems(detailsPage);
                detailsPage.Content = detailView.View;
                detailsPage.Title = detailView.Title;

                detailsPage.Appearing += async (sender, e) =>
                {
                    ContentPage content = sender as ContentPage;
                    if (content != null)
                    {
                        IDetailView dv = content.Content as IDetailView;
                        if (viewModel != null)
                        {
                            // Loading runs only when the page content is not an IDetailView that
                            // already holds a view model, so it can be skipped when the page
                            // reappears.
                            if (dv?.ViewModel == null)
                            {
                                await viewModel.LoadChildItems();
                                await detailView.UpdateBindings(viewModel);
                            }
                        }
                    }
                };
            }
            else if (typeof(TD) == typeof(StocktakeEditView))
            {
                StocktakeEditViewModel stocktakeEditViewModel = viewModel as StocktakeEditViewModel;
                if (stocktakeEditViewModel != null)
                {
                    stocktakeEditViewModel.SelectedObject = @object;
                    return new StocktakeEditView(stocktakeEditViewModel);
                }
            }
            else if (typeof(TD) == typeof(ProductLabelEditView))
            {
                ProductLabelEditViewModel productLabelEditView = viewModel as ProductLabelEditViewModel;
                if (productLabelEditView != null)
                {
                    productLabelEditView.SelectedObject = @object;
                    return new ProductLabelEditView(productLabelEditView);
                }
            }
            return detailsPage;
        }
        #endregion

        #region Extensions
        /// <summary>
        /// True only for the split page built by GeneratePage, whose content is a ListDetailFrame.
        /// </summary>
        public static bool IsMasterPage(this Page page)
        {
            bool isMaster = false;
            ContentPage contentPage = page as ContentPage;
            if (contentPage != null)
            {
                isMaster = contentPage.Content is ListDetailFrame;
            }
            return isMaster;
        }

        public static int GetHeight<T>(this ListView listView)
        {
            int height = 0;

            if (listView?.ItemsSource is IEnumerable<T> collection)
            {
                int separatorHeight = 1;
                if (listView.SeparatorVisibility == SeparatorVisibility.Default)
                {
                    separatorHeight = 4;
                }
                // Each row adds RowHeight plus 4 for the Default separator, or 1 otherwise. For
                // example, 5 items with RowHeight 40 and Default separators give 5 × 44 = 220.
                // When ItemsSource is not an IEnumerable<T>, the height is 0.
                height = collection.Count() * (listView.RowHeight + separatorHeight);
            }

            return height;
        }
        #endregion

        #region Display Object
        public static async Task Display(Product product)
        {
            if (product != null)
            {
                if (AltelorApplication.MasterPage.Detail is NavigationPage navigationPage)
                {

                    ProductDetailViewModel productDetailViewModel = new ProductDetailViewModel();
                    Page detailPage = GenerateDetailPage<Views.Products.ProductDetailView>(product, navigationPage.Navigation, productDetailViewModel);
                    // A product detail page already on top is popped without animation, so
                    // repeated calls replace it rather than stacking copies.
                    if (navigationPage.Navigation.NavigationStack.Count > 0)
                    {
                        if (navigationPage.Navigation.NavigationStack.Last() is ContentPage contentPage)
                        {
                            if (contentPage.Content is Views.Products.ProductDetailView)
                            {
                                await navigationPage.Navigation.PopAsync(false);
                            }
                        }
                    }
                    await navigationPage.Navigation.PushAsync(detailPage);
                }
            }
        }
        #endregion

        #region FormatTimeString
        /// <summary>
        /// Turns loose input into HH:MM. "9" parses as 9, which is at most 23, and becomes "9:00",
        /// then is padded to "09:00". "930" parses as 930, which is above 23, and becomes "0930"
        /// and then "09:30". "9.30" fails to parse and becomes "9:30" and then "09:30". "17"
        /// becomes "17:00". null is returned as null.
        /// </summary>
        public static string FormatTimeString(string timeString)
        {
            if (Int32.TryParse(timeString, out int value))
            {
                if (value <= 23)
                {
                    timeString += ":00";
                }
            }

            if (timeString != null)
            {
                timeString = timeString.Replace(".", ":");
                if (timeString.Length <= 4 && !timeString.Contains(":"))
                {
                    timeString = timeString.PadLeft(4, '0');
                    timeString = timeString.Insert(2, ":");
                }
                else if (timeString.Length == 4 && timeString.Contains(":"))
                {
                    timeString = timeString.PadLeft(5, '0');
                }
            }
            return timeString;
        }
        #endregion

        #region Menu
        public static IEnumerable<MenuViewModel> GetMenuDetails()
        {
            // Cards and Products always come first. Items for each role flag the user holds come
            // next, and Settings and About always come last.
            List<MenuViewModel> menus = new List<MenuViewModel>
            {
                GetMenuItem("Cards", "Customers", "Customers.png", typeof(Card), true),
                GetMenuItem("Products", "Products", "Products.png", typeof(Product), true),
            };

            if (AltelorApplication.LoggedUser?.IsDriver == true)
            {
                menus.Add(GetMenuItem("Deliveries", "Deliveries", "DeliveryRuns.png", typeof(Delivery), true));
            }
            if (AltelorApplication.LoggedUser?.IsStorePerson == true)
            {
                menus.Add(GetMenuItem("ProductLabels", "Product Labels", "ProductLabels.png", typeof(ProductLabel), true));
                menus.Add(GetMenuItem("StockPutAways", "Stock Put Away", "StockPutAway.png", typeof(PurchaseReceipt), true));
                menus.Add(GetMenuItem("SaleShipmentPickings", "Sale Shipment Picking", "SaleShipmentPicking.png", typeof(SaleShipment), true));
                menus.Add(GetMenuItem("Stocktakes", "Stocktakes", "Stocktakes.png", typeof(Stocktake), true));
                menus.Add(GetMenuItem("StockTransferOuts", "Stock Transfer Picking", "StockTransferPicking.png", typeof(StockTransferOut), true));
            }
            if (AltelorApplication.LoggedUser?.IsTechnician == true)
            {
                menus.Add(GetMenuItem("ServiceCalls", "Service Calls", "ServiceOrders.png", typeof(ServiceCall), true));
            }
            
            menus.Add(GetMenuItem("Settings", "Settings", "Settings.png", typeof(Views.Setting), false));
            // Settings and About pass false for syncData, unlike every other item.
            menus.Add(GetMenuItem("About", "About", "About.png", typeof(object), false));
            return menus;
        }

        private static MenuViewModel GetMenuItem(string name, string description, string icon, Type type, bool syncData)
        {
            // On platforms other than Android and iOS this returns null, and GetMenuDetails adds
            // that null to its list.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return new MenuViewModel
                    {
                        Name = name,
                        Description = description,
                        Icon = ImageSource.FromFile(icon),
                        TextColor = Color.FromHex("#F1F1F1"),
                        Type = type,
                        SyncData = syncData
                    };
                case Device.iOS:
                    return new MenuViewModel
                    {
                        Name = name,
                        Description = description,
                        Icon = ImageSource.FromFile("Menu/" + icon),
                        TextColor = Color.FromHex("#F1F1F1"),
                        Type = type,
                        SyncData = syncData
                    };
                default:
                    return null;
            }
        }
        #endregion

        #region Buttons
        public static string GetButtonPath(string buttonName)
        {
            // On platforms other than Android and iOS this returns null; iOS images are loaded
            // from a Buttons/ folder.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return buttonName + ".png";
                case Device.iOS:
                    return "Buttons/" + buttonName + ".png";
                default:
                    return null;
            }
        }
        #endregion

        public static void ClearInitialization()
        {
            // The flag is read and cleared by the Appearing handler of the next split page that
            // appears.
            clearInitialization = true;
        }
    }
}
