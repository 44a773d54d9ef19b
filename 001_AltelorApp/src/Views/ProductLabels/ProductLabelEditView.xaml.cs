/*
 * Runs the edit page for one product label and its lines. A scan or a pick from the lookup page
 * fills the product, barcode and quantity fields, and Add Item turns those fields into a stored
 * line. Remove Item deletes the selected line and copies its values back into the fields. The
 * toolbar deletes the whole label, or saves it and sends it with its stored lines. The view
 * model's ProductLabel and ProductLabelLines collection are shared by every handler, and the
 * collection is rebuilt from storage each time the page appears.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.App.Views.Products;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.Functions;
using SQLite;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Altelor.App.Views.ProductLabels
{
    public partial class ProductLabelEditView : ContentPage, IBarCodeHandler
    {
        /// <summary>
        /// Only builds the XAML controls; without a view model the ViewModel property is null and
        /// no toolbar items are added.
        /// </summary>
        public ProductLabelEditView()
        {
            InitializeComponent();
        }

        public ProductLabelEditView(ProductLabelEditViewModel productLabelEditViewModel) : this()
        {
            BindingContext = productLabelEditViewModel;
            
            // Runs on every appearance, including the return from the product lookup page, and
            // swaps in a new collection built only from stored lines.
            Appearing += async (sender, e) =>
            {
                List<ProductLabelLineDisplay> productLabelLineDisplays = new List<ProductLabelLineDisplay>();
                List<ProductLabelLine> productLabelLines = await ProductLabelHelper.GetProductLabelLinesAsync(productLabelEditViewModel.ProductLabel);
                foreach (ProductLabelLine productLabelLine in productLabelLines)
                {
                    productLabelLineDisplays.Add(await productLabelLine.ToDisplay());
                }
                productLabelEditViewModel.ProductLabelLines = new System.Collections.ObjectModel.ObservableCollection<ProductLabelLineDisplay>(productLabelLineDisplays);
                UpdateDetails();
            };
            // Must follow the BindingContext assignment, since PopulateToolbarItems adds nothing
            // while ViewModel is null.
            PopulateToolbarItems(this);
        }
        /// <summary>
        /// Null when the binding context is not a ProductLabelEditViewModel.
        /// </summary>
        ProductLabelEditViewModel ViewModel => BindingContext as ProductLabelEditViewModel;
        public async void AddItemButton_Clicked(object sender, EventArgs args)
        {
            if (!string.IsNullOrEmpty(ProductButton.Text))
            {
                Product product = await ProductHelper.GetProductByProductId(ProductButton.Text);
                if (product != null)
                {
                    List<AlternateProductID> alternateProductIDs = await AlternateProductIdHelper.GetAlternateProductIDs(product);
                    // The barcode label is matched exactly against the product's alternate IDs.
                    AlternateProductID alternateProductID = alternateProductIDs.Find(a => a.ID == BarcodeEntry.Text);
                    // -1 is stored when no alternate ID matched the barcode.
                    int alternateProductIDOID = alternateProductID?.Oid??-1;

                    ProductLabelLine productLabelLine = new ProductLabelLine() { Product = product.Oid, ProductID = product.ProductID, Barcode = BarcodeEntry.Text, AlternateProductID = alternateProductIDOID };
                    // For example, "2.5" parses and the line is saved, while "abc" shows a warning
                    // and nothing is stored or cleared.
                    if (decimal.TryParse(QuantityEntry.Text, out decimal quantity))
                    {
                        productLabelLine.Quantity = quantity;
                        // The line is linked to the current label before it is saved.
                        productLabelLine.ProductLabel = ViewModel.ProductLabel.Oid;
                        await ProductLabelHelper.CreateOrUpdate(productLabelLine);
                        ProductLabelLineDisplay productLabelLineDisplay = await productLabelLine.ToDisplay();
                        ViewModel.ProductLabelLines.Add(productLabelLineDisplay);
                        // Resizes the list for the new row and refreshes bindings.
                        UpdateDetails();

                        // Clearing the product forces a new scan or pick before the next add; the
                        // barcode label keeps its value.
                        ProductButton.Text = null;
                        QuantityEntry.Text = null;
                    }
                    else
                    {
                        await DisplayAlert("Warning", $"Invalid quantity '{QuantityEntry.Text}'.", "OK");
                    }
                }
                else
                {
                    await DisplayAlert("Warning", "Unknown product.", "OK");
                }
            }
            else
            {
                await DisplayAlert("Warning", "Please scan the product.", "OK");
            }
        }
        /// <summary>
        /// Fills the entry fields from a scanned barcode, adding the barcode's unit quantity to any
        /// quantity already entered.
        /// </summary>
        public async System.Threading.Tasks.Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            try
            {
                string barcode = valueBag.Barcode;
                // Shown even when the barcode turns out to be unknown.
                BarcodeEntry.Text = barcode;
                (Product product, decimal unitQuantity) = await ProductHelper.GetAlternateIdUnitQuantity(valueBag.Barcode);

                if (product != null)
                {
                    ProductButton.Text = product.ProductID;
                    // Repeated scans accumulate; with "2" in the field and a unit quantity of 6
                    // the field becomes "8". Text that does not parse is left unchanged.
                    if (!string.IsNullOrEmpty(QuantityEntry.Text))
                    {
                        if (decimal.TryParse(QuantityEntry.Text, out decimal currentQuantity))
                        {
                            QuantityEntry.Text = currentQuantity + unitQuantity + "";
                        }

                    }
                    else
                    {
                        QuantityEntry.Text = unitQuantity.ToString();
                    }
                    return;
                }
                else
                {
                    await DisplayAlert("Warning", $"Unknown barcode '{valueBag.Barcode}'.", "OK");
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                // Marks the scan handled on success, on an unknown barcode and after an exception
                // alike.
                valueBag.Handled = true;
            }
        }

        public void OnProductLabelLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Remove Item has no initial visibility set, so it is visible until the first tap.
            RemoveItemButton.IsVisible = ProductLabelLinesListView.SelectedItem != null;
        }

        public void PopulateToolbarItems(Page page)
        {
            IList<ToolbarItem> toolbarItems = page.ToolbarItems;
            if (this.ViewModel?.ProductLabel != null)
            {
                toolbarItems.Add(new ToolbarItem("Delete", ViewHelper.GetButtonPath("Delete"), async () =>
                {
                    await DeleteProductLabel();
                }, ToolbarItemOrder.Primary, 0));
                toolbarItems.Add(new ToolbarItem("Submit", ViewHelper.GetButtonPath("Save"), async () =>
                {
                    try
                    {
                        await SubmitProductLabel();
                    }
                    catch (Exception ex)
                    {
                        AltelorMaster.ShowErrorMessage(ex);
                    }
                }, ToolbarItemOrder.Primary, 0));
            }
        }
        public async void ProductButton_Clicked(object sender, EventArgs args)
        {

            Button button = sender as Button;
            ProductLookupView productLookupView = new ProductLookupView();
            // Writes the chosen product ID to the button that opened the lookup, clears the barcode
            // of an earlier scan and closes it; a null selection leaves the lookup page open.
            productLookupView.OnSelected += async (object selectedSender, DataEventArgs<Product> selectedArgs) =>
            {
                Product product = selectedArgs.Data;
                if (product != null)
                {
                    if (button != null)
                    {
                        button.Text = product.ProductID;
                    }
                    BarcodeEntry.Text = null;
                    await Navigation.PopAsync();
                }
            };
            await Navigation.PushAsync(productLookupView);
        }
        public async void RemoveItemButton_Clicked(object sender, EventArgs args)
        {
            object selectedItem = ProductLabelLinesListView.SelectedItem;
            if (selectedItem is ProductLabelLineDisplay productLabelLineDisplay)
            {
                // Product, barcode label and quantity are copied back so the line can be re-added
                // after editing.
                ProductButton.Text = productLabelLineDisplay.ProductLabelLine.ProductID;
                BarcodeEntry.Text = productLabelLineDisplay.ProductLabelLine.Barcode;
                QuantityEntry.Text = productLabelLineDisplay.ProductLabelLine.Quantity.ToString();
                // The stored line is deleted before the displayed row is removed.
                await ProductLabelHelper.DeleteProductLabelLineAsync(productLabelLineDisplay.ProductLabelLine);
                ViewModel.ProductLabelLines.Remove(productLabelLineDisplay);
                UpdateDetails();
            }
        }
        async System.Threading.Tasks.Task DeleteProductLabel()
        {
            // Nothing is deleted unless the user answers Yes.
            if (await DisplayAlert("Warning", "You are going to delete these product labels, are your sure you want to continue?", "Yes", "No"))
            {
                await ProductLabelHelper.DeleteProductLabelAsync(this.ViewModel.ProductLabel);
                await Navigation.PopAsync();
            }
        }
        async System.Threading.Tasks.Task SubmitProductLabel()
        {
            if (await DisplayAlert("Warning", "You are going to submit these product labels to the server, are your sure you want to continue?", "Yes", "No"))
            {
                ProductLabel productLabel = this.ViewModel.ProductLabel;

                SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();
                // The label is saved first, then its stored lines are loaded into Lines so the
                // request carries them.
                await dbConnection.UpdateAsync(productLabel);
                productLabel.Lines = await ProductLabelHelper.GetProductLabelLinesAsync(productLabel); ;
                // With no stored lines nothing is sent and the label stays unposted.
                if (productLabel.Lines.Count > 0)
                {
                    await AppServiceHelper.SendAsync(new AppFinaliseProductLabel() { RequestHeader = AppServiceHelper.GetRequestHeader(), ProductLabel = productLabel });

                    // Posted is set and saved only after SendAsync returns; if sending throws, the
                    // label stays unposted and the page stays open.
                    productLabel.Posted = true;
                    await dbConnection.UpdateAsync(productLabel);
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Warning", "Lines are required for this product label", "OK");
                }
            }
        }

        void UpdateDetails()
        {
            // The list sits inside a ScrollView, so its height is set explicitly from its rows.
            this.ProductLabelLinesListView.HeightRequest = ViewHelper.GetHeight<ProductLabelLineDisplay>(ProductLabelLinesListView);
            // An empty property name tells bindings that every property of the view model may have
            // changed.
            this.ViewModel.OnPropertyChanged(string.Empty);
        }
    }
}
