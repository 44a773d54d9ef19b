/*
 * The app's main shell pairs a slide-out menu list with a detail area that is replaced by
 * whichever screen the user picks. Construction prepares the database, loads settings and the
 * stored user, then shows either the Welcome page modally or the menu over the wallpaper. Tapping
 * a menu item closes the menu, shows a loading mask, downloads that area's data when the item asks
 * for it, and lets LoadView map the item's name to a list/detail page or a single page placed in
 * Detail. SyncStatus messages deliver scanned barcodes and log-off events, and these handlers
 * share Detail, the menu's ItemsSource and AltelorApplication.LoggedUser. GetLeftNavigator and
 * GetRightFrame read parts of the ListDetailFrame shown in Detail, if there is one.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects;
using Altelor.App.ViewModel;
using Altelor.App.Views.Cards;
using Altelor.App.Views.Products;
using Altelor.App.Views.Deliveries;
using Altelor.App.Views.ProductLabels;
using Altelor.App.Views.PurchaseReceipts;
using Altelor.App.Views.SaleShipmentPicking;
using Altelor.App.Views.Stocktakes;
using Altelor.App.Interfaces;
using Altelor.Core.Functions;
using Xamarin.Essentials;
using Altelor.App.Views.StockTransferOuts;
using Altelor.App.Views.ServiceCalls;

namespace Altelor.App.Views
{
    //Cross platform master view
    public partial class AltelorMaster : MasterDetailPage
    {
        public AltelorMaster()
        {
            InitializeComponent();
            // InitializeViews runs after InitializeComponent because it sets Master.Icon and,
            // through the login check, uses MenuList, which are the elements InitializeComponent
            // builds from the XAML.
            InitializeViews();
        }

        /// <summary>
        /// Show Error Message
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void ShowErrorMessage(Exception ex)
        {
            // Connection failures and malformed host URLs get fixed explanatory messages and are
            // not sent to analytics; only the remaining exceptions are tracked and show their own
            // message text.
            if (ServiceHelper.IsWebException(ex))
            {
                UserDialogs.Instance.Alert("Altelor Mobile is unable to communicate with your Altelor server. Please check your internet connection and try again.", "Unable to Connect", null);
            }
            else if (ex is UriFormatException)
            {
                UserDialogs.Instance.Alert("The Altelor Host entered is an invalid URL. Please check your settings and try again.", "Invalid URL", null);
            }
            else
            {
                AnalyticsHelper.TrackAppException(ex);
                // Example: a message "Timeout" shows as "Altelor Mobile has encountered an error."
                // then a line break, then "Timeout".
                UserDialogs.Instance.Alert(string.Format("Altelor Mobile has encountered an error.{0}{1}", "\r\n", ex.Message), "Error", null);
            }
        }

        /// <summary>
        /// Generate detail page
        /// </summary>
        /// <typeparam name="TL">List</typeparam>
        /// <typeparam name="TD">Detail</typeparam>
        /// <typeparam name="TV">View Model</typeparam>
        /// <param name="selectedObject">Selected IKey Object</param>
        public void GenerateDetailPage<TL, TD, TV>(IKey selectedObject)
        {
            // ViewHelper builds the page from the list, detail and view model types and receives
            // selectedObject as given; every call in LoadView passes null.
            Page page = ViewHelper.GeneratePage<TL, TD, TV>(selectedObject);
            // Assigning Detail replaces the whole detail area with a fresh NavigationPage, so the
            // previous screen and its navigation stack are dropped.
            Detail = new NavigationPage(page) { BarBackgroundColor = Color.FromHex("#4A71B5"), BarTextColor = Color.White };
        }

        /// <summary>
        /// Get Left Navigator
        /// </summary>
        /// <returns>Left Navigator</returns>
        public Frame GetLeftNavigator()
        {
            // Stays null unless Detail is a NavigationPage whose current page is a ContentPage
            // holding a ListDetailFrame, so callers must handle null when a page of another kind
            // is shown.
            Frame leftFrame = null;

            //Retrieve Content From Current Page
            var contentPage = (Detail as NavigationPage)?.CurrentPage as ContentPage;

            //Check if ListDetailFrame
            if (contentPage?.Content is ListDetailFrame detailFrame)
            {
                leftFrame = detailFrame.LeftNavigator;
            }

            return leftFrame;
        }

        /// <summary>
        /// Get Page For View
        /// </summary>
        /// <typeparam name="TP">Phone</typeparam>
        /// <typeparam name="T">Tablet</typeparam>
        /// <returns>Page</returns>
        public Page GetPageForView<TP, T>() where TP : new()
                                            where T : new()
        {
            // Tablet and Desktop get the T page type, and every other idiom, including Phone, gets
            // TP; LoadView passes the same type for both, so for its pages the idiom changes
            // nothing.
            switch (AltelorApplication.DeviceIdiom)
            {
                case TargetIdiom.Tablet:
                case TargetIdiom.Desktop:
                    {
                        // Activator.CreateInstance relies on the parameterless constructor that
                        // the new() constraint guarantees, and the "as Page" cast yields null for
                        // a type that is not a Page.
                        return new NavigationPage(Activator.CreateInstance(typeof(T)) as Page) { BarBackgroundColor = Color.FromHex("#4A71B5"), BarTextColor = Color.White };
                    }
                default:
                    {
                        return new NavigationPage(Activator.CreateInstance(typeof(TP)) as Page) { BarBackgroundColor = Color.FromHex("#4A71B5"), BarTextColor = Color.White };
                    }
            }
        }

        /// <summary>
        /// Get Right Frame
        /// </summary>
        /// <returns>Frame</returns>
        public Frame GetRightFrame()
        {
            // Same lookup as GetLeftNavigator, but it returns the frame's RightContent, or null
            // when the current page is not a ContentPage holding a ListDetailFrame.
            Frame frame = null;

            //Retrieve Content From Current Page
            var contentPage = (Detail as NavigationPage)?.CurrentPage as ContentPage;

            //Check if ListDetailFrame
            if (contentPage?.Content is ListDetailFrame detailFrame)
            {
                frame = detailFrame.RightContent;
            }

            return frame;
        }

        /// <summary>
        /// Load Default View
        /// </summary>
        public void LoadDefaultView()
        {
            // The menu items are built while none are set; log-off clears them, so the next login
            // builds the menu for the new user's roles.
            if (MenuList.ItemsSource == null)
            {
                //Set Items in the List View
                MenuList.ItemsSource = ViewHelper.GetMenuDetails();
            }

            //Display Menu
            IsPresented = true;

            //Show Wallpaper
            LoadView("Wallpaper");
        }

        /// <summary>
        /// Load View
        /// </summary>
        /// <param name="viewName">View Name</param>
        public void LoadView(string viewName)
        {
            // A name not listed here leaves Detail unchanged without any error, so the Name of
            // each menu item that OnItemSelected passes in must match one of these cases exactly.
            switch (viewName)
            {
                case "Cards":
                    {
                        GenerateDetailPage<CardListView, CardDetailView, CardViewModel>(null);
                        break;
                    }
                case "Products":
                    {
                        GenerateDetailPage<ProductListView, ProductDetailView, ProductDetailViewModel>(null);
                        break;
                    }
                case "Deliveries":
                    {
                        GenerateDetailPage<DeliveryListView, DeliveryDetailView, DeliveryDetailViewModel>(null);
                        break;
                    }
                case "ProductLabels":
                    {
                        GenerateDetailPage<ProductLabelListView, ProductLabelEditView, ProductLabelEditViewModel>(null);
                        break;
                    }
                case "StockPutAways":
                    {
                        // The StockPutAways menu name opens the purchase receipt list and detail
                        // views.
                        GenerateDetailPage<PurchaseReceiptListView, PurchaseReceiptDetailView, PurchaseReceiptDetailViewModel>(null);
                        break;
                    }
                case "SaleShipmentPickings":
                    {
                        GenerateDetailPage<SaleShipmentPickingListView, SaleShipmentPickingDetailView, SaleShipmentPickingDetailViewModel>(null);
                        break;
                    }

                case "Stocktakes":
                    {
                        GenerateDetailPage<StocktakeListView, StocktakeEditView, StocktakeEditViewModel>(null);
                        break;
                    }
                case "StockTransferOuts":
                    {
                        GenerateDetailPage<StockTransferOutListView, StockTransferOutDetailView, StockTransferOutDetailViewModel>(null);
                        break;
                    }
                case "ServiceCalls":
                    {
                        GenerateDetailPage<ServiceCallListView, ServiceCallEditView, ServiceCallEditViewModel>(null);
                        break;
                    }              
                case "Settings":
                    {
                        // Single-page screens skip the list/detail generator and are wrapped by
                        // GetPageForView instead.
                        Detail = GetPageForView<Setting, Setting>();
                        break;
                    }
                case "About":
                    {
                        Detail = GetPageForView<About, About>();
                        break;
                    }
                case "Wallpaper":
                    {
                        Detail = GetPageForView<Wallpaper, Wallpaper>();
                        break;
                    }
            }
        }

        public async void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            var menuItem = args.Item as MenuViewModel;
            try
            {
                // The menu closes and the list selection is cleared before any work starts, so the
                // highlight does not stay on the tapped entry.
                IsPresented = false;

                MenuList.SelectedItem = null;

                // Hiding first removes any mask left over from earlier work, so only one mask
                // shows; the finally block hides it again after success or failure.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Loading...", AltelorApplication.DefaultMaskType);

                // A tapped item that is not a MenuViewModel skips all loading work, but the mask
                // is still shown and then hidden.
                if (menuItem != null)
                {
                    //Track Analytics for Menu Item
                    await AnalyticsHelper.TrackAppPage(menuItem.Name);
                    
                    //Set Title
                    this.Title = menuItem.Description;
                    
                    //Sync Data From API
                    if (menuItem.SyncData)
                    {
                        // Connectivity errors during the sync are swallowed without a message, and
                        // other sync errors are shown; in both cases execution continues, so
                        // LoadView still opens the screen.
                        try
                        {
                            await SyncHelper.DownloadDataAsync(menuItem.Type, false);
                        }
                        catch (Exception ex)
                        {
                            //Only Show Non-Web Exceptions on Sync
                            if (!ServiceHelper.IsWebException(ex))
                            {
                                ShowErrorMessage(ex);
                            }
                        }
                    }

                    //Load View
                    LoadView(menuItem.Name);

                }
            }
            catch (Exception ex)
            {
                //Show Error Message
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Each step is awaited in turn, so migration finishes before the settings are loaded and
        /// before the stored user is read.
        /// </summary>
        private async void CheckAndShowLoginDialog()
        {
            //Preload Database
            DatabaseHelper.GetAsyncConnection();

            //Migrate Database
            await DatabaseHelper.MigrateDatabase();

            //Load Settings to Memory
            await BusinessLogic.SettingHelper.LoadSettings();

            //Check for User
            AltelorApplication.LoggedUser = await BusinessLogic.UserHelper.GetUser();

            // With no stored user, the Welcome page is pushed modally over the shell; otherwise
            // LoadDefaultView builds the menu if needed, opens it, and shows the wallpaper.
            if (AltelorApplication.LoggedUser == null)
            {
                await Navigation.PushModalAsync(new Welcome());
            }
            else
            {
                LoadDefaultView();
            }
        }

        /// <summary>
        /// CheckAndShowLoginDialog is started without being awaited, so the icon and the
        /// subscriptions below are set up while the database and the user are still loading.
        /// </summary>
        private void InitializeViews()
        {
            try
            {
                //Check if user is logged in
                CheckAndShowLoginDialog();

                //Set menu icon
                Master.Icon = ViewHelper.GetButtonPath("Slideout");

                //Prevent Loss of Focus on Detail Page
                this.Appearing += (sender, e) =>
                {
                    // The menu reopens only when the wallpaper is showing and a user is logged in,
                    // so it is not pushed over a working screen or over the login flow.
                    if (((Detail as NavigationPage)?.CurrentPage is Wallpaper) && AltelorApplication.LoggedUser != null)
                    {
                        IsPresented = true;
                    }
                };

                //Receive Scanned Text
                MessagingCenter.Subscribe<SyncStatus, string>(this, "ReceiveBarcodeText", async (sender, scannedText) =>
                {
                    //Remove Spaces
                    scannedText = scannedText.Trim();

                    //Check for Value
                    if (!String.IsNullOrEmpty(scannedText))
                    {
                        //Check into List Page
                        if (!(await DeviceHelper.HandleScannedBarCode(this.Detail, scannedText)))
                        {
                            //Check for Products
                            var (product, quantity) = await BusinessLogic.ProductHelper.GetAlternateIdUnitQuantity(scannedText);

                            // Trimmed, non-empty text reaches this point only when DeviceHelper
                            // reports that the current Detail page did not handle it; a product
                            // found by that code then closes the menu and is displayed, and an
                            // unmatched code only leads to the loading mask being hidden.
                            if (product != null)
                            {
                                //Close Menu
                                IsPresented = false;

                                //Display Product
                                await ViewHelper.Display(product);
                            }
                        }

                        //Hide Loading
                        UserDialogs.Instance.HideLoading();
                    }
                });

                //Log Off: the stored user and the local database are already cleared, so recreate
                //the empty database, drop the user's menu and ask for a log on again
                MessagingCenter.Subscribe<SyncStatus, bool>(this, "LogOff", async (sender, loggedOff) =>
                {
                    // Clearing LoggedUser stops the Appearing handler from reopening the menu over
                    // the wallpaper until the next login sets a user again.
                    AltelorApplication.LoggedUser = null;
                    MenuList.ItemsSource = null;
                    await DatabaseHelper.MigrateDatabase();
                    await Navigation.PushModalAsync(new Welcome());
                });
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Each time the menu slides in, any open keyboard is dismissed through the platform's
        /// IKeyboardService; if no implementation is registered, DependencyService.Get returns null
        /// and the null-conditional call does nothing.
        /// </summary>
        private void MasterDetailPage_IsPresentedChanged(object sender, EventArgs e)
        {
            if (IsPresented)
            {
                DependencyService.Get<IKeyboardService>()?.Dismiss();
            }
        }
    }

}
