/*
 * Shows and edits one part of a service call activity. UpdateBindings loads the part's product and
 * its sell and buy units from the local database, fills the labels and quantity entries, and only
 * then sets the view model as binding context. Each editable field copies its value onto the
 * selected part and saves the whole row when it loses focus, so changes persist field by field.
 * Picking a product pushes a lookup page, stores the chosen key and pops back, while deleting asks
 * for confirmation, removes the row and detaches this panel from its parent. Each Clicked and
 * Unfocused handler reports exceptions through AltelorMaster.ShowErrorMessage instead of letting
 * them escape its async void body.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Altelor.App.Views.ServiceCalls
{
    public partial class ServiceCallActivityPartDetailView : ScrollView
    {
        /// <summary>
        /// Hosting page used for alerts, because a ScrollView has no DisplayAlert of its own; it
        /// must be set before any handler shows a warning.
        /// </summary>
        public Page Page { get; set; }
        /// <summary>
        /// Null until a ServiceCallActivityPartDetailViewModel becomes the binding context, which
        /// is why most handlers check it with the null-conditional operator.
        /// </summary>
        public ServiceCallActivityPartDetailViewModel ViewModel => BindingContext as ServiceCallActivityPartDetailViewModel;

        public ServiceCallActivityPartDetailView(Page page) : base()
        {
            InitializeComponent();
            Page = page;
        }

        public async Task UpdateBindings(ServiceCallActivityPartDetailViewModel serviceOrderActivityViewModel)
        {
            // Precondition: the selected part must be non-null, since it is dereferenced without a
            // check.
            var serviceOrderActivityPart = serviceOrderActivityViewModel.SelectedServiceCallActivityPart;

            var dbConnection = DatabaseHelper.GetAsyncConnection();

            // A null result skips the label fill below, leaving the labels as they were.
            var product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, serviceOrderActivityPart.ProductOid);
            if (product != null)
            {
                // The units are loaded onto the product object before it is attached to the part.
                product.DefaultSellUnit = await DatabaseHelper.GetObjectByKey<ProductUnit>(dbConnection, product.DefaultSellUnitOid);
                product.DefaultBuyUnit = await DatabaseHelper.GetObjectByKey<ProductUnit>(dbConnection, product.DefaultBuyUnitOid);
                ProductLabel.Text = product.ProductID;
                ProductNameLabel.Text = product.Name;
            }

            // Assigned even when null, which clears any product the part held before.
            serviceOrderActivityPart.Product = product;

            // The part raises no change events, so Product is set before the binding context and
            // the bindings read the loaded product at bind time.
            BindingContext = serviceOrderActivityViewModel;

            // Zero is shown as a blank entry, for example 0 shows "" and 2.5 shows "2.5"; on
            // unfocus a blank is saved back as 0, so the round trip is consistent.
            UsedQuantityEntry.Text = (serviceOrderActivityPart.UnitQuantityUsed != 0) ? serviceOrderActivityPart.UnitQuantityUsed.ToString() : string.Empty;
            BackOrderQuantityEntry.Text = serviceOrderActivityPart.BackOrderQuantity != 0 ? serviceOrderActivityPart.BackOrderQuantity.ToString() : string.Empty;

            // The barcode grid is offered only when the part has no product, for example when no
            // product matched its ProductOid.
            BarCodeGrid.IsVisible = serviceOrderActivityPart.Product == null;
        }

        private async void NotesEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.SelectedServiceCallActivityPart != null)
                {
                    var selectedServiceCallActivityPart = ViewModel.SelectedServiceCallActivityPart;
                    // Reads the named entry rather than the sender, then saves the whole part row,
                    // not just the notes column.
                    selectedServiceCallActivityPart.Notes = NotesEntry.Text;
                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    await dbConnection.UpdateAsync(selectedServiceCallActivityPart);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void BarcodeEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.SelectedServiceCallActivityPart != null)
                {
                    var selectedServiceCallActivityPart = ViewModel.SelectedServiceCallActivityPart;

                    // If the sender is not an Entry, the barcode is left unchanged but the row is
                    // still saved.
                    var entry = sender as Entry;
                    if (entry != null)
                    {
                        selectedServiceCallActivityPart.Barcode = entry.Text;
                    }

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    await dbConnection.UpdateAsync(selectedServiceCallActivityPart);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void UsedQuantityEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.SelectedServiceCallActivityPart != null)
                {
                    var selectedServiceCallActivityPart = ViewModel.SelectedServiceCallActivityPart;

                    var quantityText = UsedQuantityEntry.Text;

                    // Blank or whitespace text becomes "0", so clearing the field saves a zero
                    // quantity.
                    if (string.IsNullOrEmpty(quantityText) || string.IsNullOrWhiteSpace(quantityText))
                    {
                        quantityText = "0";
                    }

                    // Parsing uses the device's current culture, so "1,5" and "1.5" can read
                    // differently; text such as "abc" fails, leaving the part and its row
                    // unchanged.
                    if (decimal.TryParse(quantityText, out var result))
                    {
                        selectedServiceCallActivityPart.UnitQuantityUsed = result;

                        var dbConnection = DatabaseHelper.GetAsyncConnection();
                        // Only update if conversion is valid
                        await dbConnection.UpdateAsync(selectedServiceCallActivityPart);
                    }
                    else if (!string.IsNullOrWhiteSpace(quantityText))
                    {
                        // The entry keeps the invalid text; nothing is written to the part.
                        await Page.DisplayAlert("Warning", "Part quantity used entered is not a valid number.", "OK");
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void SerialNumberEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.SelectedServiceCallActivityPart != null)
                {
                    var selectedServiceCallActivityPart = ViewModel.SelectedServiceCallActivityPart;

                    var entry = sender as Entry;
                    // If the sender is not an Entry, the serial number is left unchanged but the
                    // row is still saved.
                    if (entry != null)
                    {
                        selectedServiceCallActivityPart.SerialNumber = entry.Text;
                    }

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    await dbConnection.UpdateAsync(selectedServiceCallActivityPart);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void BackOrderQuantityEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.SelectedServiceCallActivityPart != null)
                {
                    var selectedServiceCallActivityPart = ViewModel.SelectedServiceCallActivityPart;

                    // Blank or whitespace input saves the back-order quantity as 0, so clearing
                    // the field resets it instead of raising a warning.
                    var quantityText = string.IsNullOrWhiteSpace(BackOrderQuantityEntry.Text) ? "0" : BackOrderQuantityEntry.Text;
                    // Same culture-dependent parse as the used quantity; a failure leaves the
                    // stored back-order quantity untouched.
                    if (decimal.TryParse(quantityText, out var result))
                    {
                        selectedServiceCallActivityPart.BackOrderQuantity = result;

                        var dbConnection = DatabaseHelper.GetAsyncConnection();
                        // Only update if conversion is valid
                        await dbConnection.UpdateAsync(selectedServiceCallActivityPart);
                    }
                    else if (!string.IsNullOrWhiteSpace(BackOrderQuantityEntry.Text))
                    {
                        await Page.DisplayAlert("Warning", "Part back order quantity entered is not a valid number.", "OK");
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void PickProductButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A fresh lookup page is made on each click, so the OnSelected handler belongs to
                // that instance alone.
                var productLookupView = new Products.ProductLookupView();
                productLookupView.OnSelected += async (sender2, e2) =>
                {
                    var product = e2.Data;
                    // A null selection does nothing, and the lookup page stays open.
                    if (product != null)
                    {
                        var db = DatabaseHelper.GetAsyncConnection();
                        // ViewModel is not null-checked here, so the binding context must already
                        // be set.
                        var part = ViewModel.SelectedServiceCallActivityPart;
                        // Only the key is persisted; the Product object is attached to the
                        // in-memory part after the save succeeds.
                        part.ProductOid = product.Oid;
                        await db.UpdateAsync(part);
                        part.Product = product;

                        ProductLabel.Text = product.ProductID;
                        ProductNameLabel.Text = product.Name;
                        // The part raises no change events, so the bound visibilities are set here.
                        ProductLabel.IsVisible = ProductNameLabel.IsVisible = true;
                        PickProductButton.IsVisible = false;
                        BarCodeGrid.IsVisible = false;

                        // Returns from the lookup page once the selection is stored; this runs
                        // inside the lambda, outside the click handler's try block.
                        await Navigation.PopAsync(true);
                    }
                };

                // Control returns here after the push; the selection work happens later in the
                // OnSelected handler.
                await Navigation.PushAsync(productLookupView, true);
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void DeleteServiceOrderActivityPartButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ViewModel?.SelectedServiceCallActivityPart != null)
                {
                    // DisplayAlert returns true when the user taps "Yes".
                    var userConfirmedDelete = await Page.DisplayAlert("Warning", "You are going to delete this part, are your sure you want to continue?", "Yes", "No");

                    if (userConfirmedDelete)
                    {
                        // delete from DB
                        var selectedServiceCallActivityPart = ViewModel.SelectedServiceCallActivityPart;
                        // The row is deleted before the panel is removed, so if the delete throws
                        // the panel stays and the error is shown.
                        await DatabaseHelper.GetAsyncConnection().DeleteAsync(selectedServiceCallActivityPart);

                        // Remove from UI
                        var parentStackLayout = this.Parent as StackLayout;
                        // The panel is removed only when its parent is a StackLayout; under any
                        // other parent the row is gone but the panel stays visible.
                        if (parentStackLayout != null)
                        {
                            parentStackLayout.Children.Remove(this);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }
    }
}
