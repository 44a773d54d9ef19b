/*
 * Code-behind for a stocktake editing page: it fills the clear-mode picker and the list of count
 * lines each time the page appears, and collects a product, location and quantity from barcode
 * scans, lookup pages or typing. Add Item checks those inputs, stores a line through
 * StocktakeHelper and appends it to the view model's StocktakeLines. Remove Item deletes the
 * selected line and puts its values back into the inputs. The toolbar actions for an Open
 * stocktake either delete it or save the chosen clear mode, send a finalise request and then mark
 * it Finalised locally.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.App.Views.Locations;
using Altelor.App.Views.Products;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.Portable.Enumerations;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Altelor.Core.Functions;

namespace Altelor.App.Views.Stocktakes
{
    public partial class StocktakeEditView : ContentPage, IBarCodeHandler
    {
        /// <summary>
        /// Null when BindingContext is not a StocktakeEditViewModel, as after the parameterless
        /// constructor alone.
        /// </summary>
        private StocktakeEditViewModel ViewModel => BindingContext as StocktakeEditViewModel;

        public StocktakeEditView()
        {
            InitializeComponent();
        }

        public StocktakeEditView(StocktakeEditViewModel stocktakeViewModel) : this()
        {
            var stocktake = stocktakeViewModel.Stocktake;
            BindingContext = stocktakeViewModel;
            // Runs on every appearance, including the return from the product and location lookup
            // pages, so the picker and the line list are rebuilt each time.
            Appearing += async (sender, e) =>
            {
                // Without clearing, each appearance would add the mode names to the picker again.
                ClearStockModePicker.Items.Clear();
                var site = await SiteHelper.GetCurrentSite();
                if (site != null)
                {
                    if (site.StocktakeMode == Core.Enumerations.StocktakeMode.Snapshot)
                    {
                        ClearStockModePicker.Items.Add(ClearStockMode.Snapshot.ToString());
                    }
                    else
                    {
                        // Sites that are not in Snapshot mode get every ClearStockMode name except
                        // Snapshot.
                        Enum.GetNames(typeof(ClearStockMode))
                        .Where(n => n != ClearStockMode.Snapshot.ToString())
                        .ForEach(n => ClearStockModePicker.Items.Add(n));
                    }
                }

                var index = 0;

                if (stocktakeViewModel.Stocktake != null)
                {
                    // IndexOf gives -1 when the stored mode is not among the listed names, such as
                    // Snapshot on a non-Snapshot site; that leaves nothing selected, and
                    // SubmitStocktake then refuses to continue.
                    index = ClearStockModePicker.Items.IndexOf(stocktakeViewModel.Stocktake.ClearStockMode.ToString());
                }
                ClearStockModePicker.SelectedIndex = index;

                var stocktakeLineDisplays = new System.Collections.Generic.List<StocktakeLineDisplay>();
                var stocktakeLines = await StocktakeHelper.GetStocktakeLinesAsync(stocktakeViewModel.Stocktake);

                foreach (var item in stocktakeLines)
                {
                    stocktakeLineDisplays.Add(await item.ToDisplay());
                }

                // Replaces the whole collection rather than merging, so lines added or removed
                // elsewhere show up after the next appearance.
                stocktakeViewModel.StocktakeLines = new System.Collections.ObjectModel.ObservableCollection<StocktakeLineDisplay>(stocktakeLineDisplays);
                UpdateDetails();
            };

            // The add and remove buttons are set once here from the status at construction; a
            // later tap on a list row can show Remove Item again.
            AddItemButton.IsVisible = stocktake.Status == StocktakeStatus.Counting;
            RemoveItemButton.IsVisible = stocktake.Status == StocktakeStatus.Counting;

            this.PopulateToolbarItems(this);
        }

        /// <summary>
        /// Checks in order: product text present, product known, location text present, location
        /// known, quantity parses as a decimal. The first check that fails shows a warning, and
        /// nothing is saved.
        /// </summary>
        public async void AddItemButton_Clicked(object sender, EventArgs args)
        {
            var db = DatabaseHelper.GetAsyncConnection();

            if (!String.IsNullOrEmpty(ProductButton.Text))
            {
                var product = await ProductHelper.GetProductByProductId(ProductButton.Text);

                if (product != null)
                {
                    if (!String.IsNullOrEmpty(LocationButton.Text))
                    {
                        var location = await LocationHelper.GetLocationAsync(LocationButton.Text);
                        if (location != null)
                        {
                            var stocktakeLine = new StocktakeLine
                            {
                                Product = product.Oid,
                                ProductID = product.ProductID,
                                LocationOid = location.Oid                                
                            };

                            decimal quantity;
                            if (decimal.TryParse(QuantityEntry.Text, out quantity))
                            {
                                stocktakeLine.QuantityCounted = quantity;
                                stocktakeLine.Stocktake = this.ViewModel.Stocktake.Oid;
                                // The line is stored before it is added to the list, so the list
                                // only shows lines that were passed to CreateOrUpdate.
                                await StocktakeHelper.CreateOrUpdate(stocktakeLine);

                                var display = await stocktakeLine.ToDisplay();                                
                                ViewModel.StocktakeLines.Add(display);

                                this.UpdateDetails();

                                // The location is kept, so several products can be counted at the
                                // same location without choosing it again.
                                ProductButton.Text = null;
                                ProductNameLabel.Text = null;
                                QuantityEntry.Text = null;
                            }
                            else
                            {
                                await DisplayAlert("Warning", $"Wrong quantity '{QuantityEntry.Text}'.", "OK");
                            }

                        }
                        else
                        {
                            await DisplayAlert("Warning", $"Unknown location.", "OK");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Warning", $"Please scan the location.", "OK");
                    }
                }
                else
                {
                    await DisplayAlert("Warning", $"Unknown product.", "OK");
                }
            }
            else
            {
                await DisplayAlert("Warning", $"Please scan the product.", "OK");
            }
        }

        /// <summary>
        /// A barcode starting with "W" sets the location; any other barcode is looked up as a
        /// product together with a unit quantity. Submitted stocktakes ignore scans entirely.
        /// </summary>
        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {

            try
            {
                var stocktake = this.ViewModel.Stocktake;

                // True for every status except Submitted.
                var isNew = !new StocktakeStatus[] { StocktakeStatus.Submitted }.Any(s => s == stocktake.Status);
                if (isNew)
                {
                    var scannableValue = valueBag.Barcode;

                    if (BarcodeHelper.StartsWithPrefix(scannableValue, "W"))
                    {
                        var locationBarcode = BarcodeHelper.RemovePrefix(scannableValue, "W");

                        var location = await LocationHelper.GetLocationAsync(locationBarcode);
                        if (location != null)
                        {
                            this.LocationButton.Text = location.Code;
                        }
                        else
                        {
                            await DisplayAlert("Warning", $"Unknown location barcode '{locationBarcode}'.", "OK");
                        }
                    }
                    else
                    {
                        // The lookup returns the product and the quantity that one scan of this
                        // barcode stands for.
                        var (product, quantity) = await ProductHelper.GetAlternateIdUnitQuantity(valueBag.Barcode);
                        if (product != null)
                        {
                            var productId = this.ProductButton.Text;
                            if (!String.IsNullOrEmpty(productId))
                            {
                                // Stops a scan of a different product from adding its quantity to
                                // the product currently being counted; the quantity is left
                                // unchanged.
                                if (product.ProductID != productId)
                                {
                                    await DisplayAlert("Warning", $"You have scanned a new product before finishing the current one. If you want to scan another product instead, please tap the 'Product' field and then scan the new product.", "OK");
                                    return;
                                }
                            }
                            this.ProductButton.Text = product.ProductID;
                            this.ProductNameLabel.Text = product.Name;

                            var q = quantity;
                            // An empty or unreadable entry counts as 0. With "3" in the entry and
                            // a scan worth 2, the entry becomes "5"; with an empty entry it
                            // becomes "2".
                            decimal.TryParse(this.QuantityEntry.Text, out var currentQuantity);
                            this.QuantityEntry.Text = (currentQuantity + q).ToString();
                        }
                        else
                        {
                            await DisplayAlert("Warning", $"Unknown barcode '{valueBag.Barcode}'.", "OK");
                        }
                    }

                }

            }
            catch (Exception e)
            {
                AltelorMaster.ShowErrorMessage(e);
            }
            finally
            {
                // Marks the scan as handled on every path, including errors, unknown barcodes and
                // Submitted stocktakes.
                valueBag.Handled = true;
            }
        }

        /// <summary>
        /// Opens the location lookup; choosing a location writes its code into the tapped button,
        /// returns to this page and focuses the quantity entry. A null selection leaves the lookup
        /// page open.
        /// </summary>
        public async void LocationButton_Clicked(object sender, EventArgs args)
        {
            var locationButton = sender as Button;
            var locationLookupView = new LocationLookupView();
#pragma warning disable
            var viewModel = locationLookupView.ViewModel;
#pragma warning restore
            locationLookupView.OnSelected += async (object sender2, DataEventArgs<Location> args2) =>
            {
                var location = args2.Data;
                if (location != null)
                {
                    if (locationButton != null)
                    {
                        locationButton.Text = location.Code;
                    }

                    await this.Navigation.PopAsync(true);
                    QuantityEntry.Focus();
                }
            };

            await this.Navigation.PushAsync(locationLookupView, true);
        }

        /// <summary>
        /// A row tap only decides whether Remove Item is shown; the selected row is read later by
        /// RemoveItemButton_Clicked.
        /// </summary>
        public void OnStocktakeLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            this.RemoveItemButton.IsVisible = this.stocktakeLineListView.SelectedItem != null && ViewModel?.Stocktake?.Status == StocktakeStatus.Counting;
        }

        /// <summary>
        /// Delete and Submit are offered only for an Open stocktake; the status is read once, when
        /// the constructor calls this method.
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
            var toolbarItems = page.ToolbarItems;
            if (ViewModel?.Stocktake?.Status == StocktakeStatus.Counting)
            {
                toolbarItems.Add(new ToolbarItem("Delete", ViewHelper.GetButtonPath("Delete"), async () =>
                {
                    await DeleteStocktake();
                }, ToolbarItemOrder.Secondary, 0));

                toolbarItems.Add(new ToolbarItem("Submit", ViewHelper.GetButtonPath("Save"), async () =>
                {
                    await SubmitStocktake();
                }, ToolbarItemOrder.Secondary, 0));
            }
        }

        /// <summary>
        /// Like the location lookup, but it only sets the product ID; the name label is not filled
        /// and the quantity entry is not focused.
        /// </summary>
        public async void ProductButton_Clicked(object sender, EventArgs args)
        {
            var productButton = sender as Button;

            ProductLookupView view = new ProductLookupView();
#pragma warning disable
            var viewModel = view.ViewModel;
#pragma warning restore
            view.OnSelected += async (object sender2, DataEventArgs<Product> args2) =>
            {
                Product product = args2.Data;
                if (product != null)
                {
                    if (productButton != null)
                    {
                        productButton.Text = product.ProductID;
                    }

                    await this.Navigation.PopAsync(true);
                }
            };

            await this.Navigation.PushAsync(view, true);
        }

        public async void RemoveItemButton_Clicked(object sender, EventArgs args)
        {
            var selectedItem = this.stocktakeLineListView.SelectedItem;
            var stocktakeLineDisplay = selectedItem as StocktakeLineDisplay;

            // Does nothing when no row is selected or the selection is not a StocktakeLineDisplay.
            if (stocktakeLineDisplay != null)
            {
                var selectedProduct = await ProductHelper.GetProductByProductId(stocktakeLineDisplay.StocktakeLine.ProductID);
                // Copies the line's product, location and quantity into the inputs before deleting
                // it, so Add Item can store it again with changed values.
                ProductButton.Text = stocktakeLineDisplay.StocktakeLine.ProductID;
                ProductNameLabel.Text = selectedProduct?.Name ?? string.Empty;
                LocationButton.Text = stocktakeLineDisplay.StocktakeLine.Location.Code;
                QuantityEntry.Text = stocktakeLineDisplay.StocktakeLine.QuantityCounted.ToString();

                // Deletes the stored line first and then removes it from the list, which keeps the
                // list in step with the lines kept by StocktakeHelper.
                await StocktakeHelper.DeleteStocktakeLineAsync(stocktakeLineDisplay.StocktakeLine);
                this.ViewModel.StocktakeLines.Remove(stocktakeLineDisplay);

                UpdateDetails();
            }
        }

        /// <summary>
        /// Deletes the stocktake only after the user confirms, then leaves the page.
        /// </summary>
        private async Task DeleteStocktake()
        {
            var confirmDelete = await this.DisplayAlert("Warning", "You are going to delete this stocktake, are your sure you want to continue?", "Yes", "No");
            if (confirmDelete)
            {
                await StocktakeHelper.DeleteStocktakeAsync(this.ViewModel.Stocktake);
                await this.Navigation.PopAsync(true);
            }
        }

        private async Task SubmitStocktake()
        {
            // Stops a submit while no clear mode is selected, which happens when the stored mode
            // was not in the picker list.
            if (ClearStockModePicker.SelectedIndex == -1)
            {
                UserDialogs.Instance.Alert("Please select a clear stock mode");
                return;
            }

            var confirmSubmit = await this.DisplayAlert("Warning", "You are going to submit this stocktake, are your sure you want to continue?", "Yes", "No");
            if (confirmSubmit)
            {
                var stocktake = this.ViewModel.Stocktake;
                // The picker holds ClearStockMode names, so the selected text parses back into the
                // enum value that is saved locally before sending.
                stocktake.ClearStockMode = (Core.Portable.Enumerations.ClearStockMode)System.Enum.Parse(typeof(Core.Portable.Enumerations.ClearStockMode), ClearStockModePicker.Items[ClearStockModePicker.SelectedIndex]);
                var dbConnection = DatabaseHelper.GetAsyncConnection();
                await dbConnection.UpdateAsync(stocktake);

                // Reloads the lines from storage so the request carries every stored line, not
                // only those shown in the list.
                stocktake.Lines = await StocktakeHelper.GetStocktakeLinesAsync(stocktake);

                if(stocktake.Lines.Count > 0)
                {
                    // Status is set to Submitted only after this call returns; if sending throws,
                    // the local stocktake keeps its previous status, but its new clear mode is
                    // already saved.
                    try
                    {
                        await AppServiceHelper.SendAsync(new Core.DataTransferObjects.App.RequestObjects.AppFinaliseStocktake
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            Stocktake = stocktake
                        });
                    }
                    catch (Exception e)
                    {
                        AltelorMaster.ShowErrorMessage(e);
                        return;
                    }

                    stocktake.Status = StocktakeStatus.Submitted;
                    await dbConnection.UpdateAsync(stocktake);

                    if (this.Navigation.NavigationStack.Count > 0)
                    {
                        // Runs before the page is popped; only done once the stocktake is
                        // Submitted.
                        ViewHelper.ClearInitialization();
                        await this.Navigation.PopAsync(true);
                    }
                }
                else
                {
                    await this.DisplayAlert("Warning", "Lines are required for this stocktake", "OK");
                }
            }
        }

        /// <summary>
        /// Resizes the list view to fit its rows, since it sits in a ScrollView, and raises
        /// PropertyChanged with an empty name, which by INotifyPropertyChanged convention means
        /// that all properties changed.
        /// </summary>
        private void UpdateDetails()
        {
            this.stocktakeLineListView.HeightRequest = ViewHelper.GetHeight<StocktakeLineDisplay>(this.stocktakeLineListView);
            ViewModel.OnPropertyChanged(string.Empty);
        }
    }
}
