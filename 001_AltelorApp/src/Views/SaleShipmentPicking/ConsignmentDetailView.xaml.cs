/*
 * Edits one consignment detail record kept in local SQLite. UpdateBindings sets the view model as
 * binding context and fills five integer entry fields. Each field's unfocus handler parses its
 * text and writes the record back with UpdateAsync, and the delete button removes the row and
 * detaches the view from its StackLayout. The host page supplies the alert dialogs, and the parent
 * header view is told to refresh its instructions after a delete. Every handler reads the record
 * through the binding context, so UpdateBindings must run before any handler can act.
 */
using System;
using System.Collections.Generic;

using Altelor.App.ViewModel;
using Altelor.Core;
using Altelor.Core.DataTransferObjects.App;

using Acr.UserDialogs;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.App.Common;
using Xamarin.Essentials;
using SQLite;

namespace Altelor.App.Views.SaleShipmentPicking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsignmentDetailView : ScrollView
    {
        /// <summary>
        /// The page is used only to show alerts; parentPage is called back after a delete.
        /// </summary>
        public ConsignmentDetailView(Page page, ConsignmentHeaderView parentPage)
        {
            InitializeComponent();

            this.Page = page;
            this.ParentPage = parentPage;
        }

        public Page Page { get; set; }
        public string Title { get { return "Consignment"; } }
        public View View { get { return this; } }

        /// <summary>
        /// This is null when the binding context is not a ConsignmentDetailViewModel, and then
        /// every handler below silently does nothing.
        /// </summary>
        public ConsignmentDetailViewModel ViewModel => BindingContext as ConsignmentDetailViewModel;

        public ConsignmentHeaderView ParentPage { get; set; }

        /// <summary>
        /// Being async void, this handler cannot pass exceptions to the caller, so database and
        /// dialog failures are caught here and shown through AltelorMaster.
        /// </summary>
        private async void DeleteConsignmentButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                //Prompt
                var confirm = await Page.DisplayAlert("Warning", "You are going to delete this consignment, are your sure you want to continue?", "Yes", "No");
                // Answering No leaves both the database row and the layout untouched.
                if (!confirm)
                    return;

                var consignmentDetail = this.ViewModel?.ConsignmentDetail;
                if (consignmentDetail != null)
                {
                    //Hard Delete
                    var asyncConn = DatabaseHelper.GetAsyncConnection();
                    // Hard delete: the row is removed from SQLite, not flagged.
                    await asyncConn.DeleteAsync(consignmentDetail);

                    // The view is only detached when its parent is a StackLayout; under any other
                    // parent the row is gone but the view stays on screen.
                    if (Parent is StackLayout stk)
                    {
                        stk.Children.Remove(this);
                    }

                    // This runs after the view is detached, so the header view is notified only
                    // once both the row and the view are gone.
                    await this.ParentPage.InstructionVisibility();
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        

        /// <summary>
        /// The five unfocus handlers share this pattern and differ only in the field they read and
        /// the property they set.
        /// </summary>
        private async void Item_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                var consignmentDetail = this.ViewModel?.ConsignmentDetail;
                if (consignmentDetail != null)
                {

                    var consignmentDetailDTO = consignmentDetail;
                    SQLiteAsyncConnection asyncConn = DatabaseHelper.GetAsyncConnection();

                    int qty;
                    // For example, "12" stores 12, while "12.5", "abc" or an empty field fails and
                    // shows a warning. On failure the stored value is not changed, so clearing a
                    // field never resets it to zero. Negative numbers parse and are saved.
                    if (Int32.TryParse(Item.Text, out qty))
                    {
                        consignmentDetailDTO.Item = qty;
                        // UpdateAsync writes the whole object, so the current in-memory values of
                        // the other four fields are persisted too.
                        await asyncConn.UpdateAsync(consignmentDetailDTO);
                    }
                    else
                    {
                        await Page.DisplayAlert("Warning", "Item has incorrect format", "OK");
                    }

                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Weight is parsed as a whole number, so an entry like "2.5" is rejected with the warning.
        /// </summary>
        private async void Weight_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                var consignmentDetail = this.ViewModel?.ConsignmentDetail;
                if (consignmentDetail != null)
                {

                    var consignmentDetailDTO = consignmentDetail;
                    SQLiteAsyncConnection asyncConn = DatabaseHelper.GetAsyncConnection();

                    int q;

                    if (Int32.TryParse(Weight.Text, out q))
                    {
                        consignmentDetailDTO.Weight = q;
                        await asyncConn.UpdateAsync(consignmentDetailDTO);
                    }
                    else
                    {
                        await Page.DisplayAlert("Warning", "Weight has incorrect format", "OK");
                    }

                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Same parse-and-save flow, applied to Width.
        /// </summary>
        private async void Width_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {

                var consignmentDetail = this.ViewModel?.ConsignmentDetail;
                if (consignmentDetail != null)
                {

                    var consignmentDetailDTO = consignmentDetail;
                    SQLiteAsyncConnection asyncConn = DatabaseHelper.GetAsyncConnection();

                    int q;

                    if (Int32.TryParse(Width.Text, out q))
                    {
                        consignmentDetailDTO.Width = q;
                        await asyncConn.UpdateAsync(consignmentDetailDTO);
                    }
                    else
                    {
                        await Page.DisplayAlert("Warning", "Width has incorrect format", "OK");
                    }

                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Same parse-and-save flow, applied to Height.
        /// </summary>
        private async void Height_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                var consignmentDetail = this.ViewModel?.ConsignmentDetail;
                if (consignmentDetail != null)
                {

                    var consignmentDetailDTO = consignmentDetail;
                    SQLiteAsyncConnection asyncConn = DatabaseHelper.GetAsyncConnection();

                    int q;

                    if (Int32.TryParse(Height.Text, out q))
                    {
                        consignmentDetailDTO.Height = q;
                        await asyncConn.UpdateAsync(consignmentDetailDTO);
                    }
                    else
                    {
                        await Page.DisplayAlert("Warning", "Height has incorrect format", "OK");
                    }

                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Same parse-and-save flow, applied to Length.
        /// </summary>
        private async void Length_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                var consignmentDetail = this.ViewModel?.ConsignmentDetail;
                if (consignmentDetail != null)
                {

                    var consignmentDetailDTO = consignmentDetail;
                    SQLiteAsyncConnection asyncConn = DatabaseHelper.GetAsyncConnection();

                    int q;

                    if (Int32.TryParse(Length.Text, out q))
                    {
                        consignmentDetailDTO.Length = q;
                        await asyncConn.UpdateAsync(consignmentDetailDTO);
                    }
                    else
                    {
                        await Page.DisplayAlert("Warning", "Length has incorrect format", "OK");
                    }

                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        

        /// <summary>
        /// Sets the binding context and copies the record's numbers into the entry fields. A null
        /// argument throws here before the binding context changes.
        /// </summary>
        public void UpdateBindings(ConsignmentDetailViewModel consignmentDetailViewModel)
        {
            var consignmentDetail = consignmentDetailViewModel.ConsignmentDetail;
            this.BindingContext = consignmentDetailViewModel;

            // When the record is null, the binding context still changes but the fields keep
            // whatever text they showed before.
            if (consignmentDetail != null)
            {
                // Zero is shown as an empty field; for example Item 0 gives a blank entry and Item
                // 15 gives "15". Leaving such a blank field triggers the format warning on
                // unfocus, and the stored zero is kept.
                Item.Text = consignmentDetail.Item != 0 ? consignmentDetail.Item.ToString() : null;
                Weight.Text = consignmentDetail.Weight != 0 ? consignmentDetail.Weight.ToString() : null;
                Width.Text = consignmentDetail.Width != 0 ? consignmentDetail.Width.ToString() : null;
                Height.Text = consignmentDetail.Height != 0 ? consignmentDetail.Height.ToString() : null;
                Length.Text = consignmentDetail.Length != 0 ? consignmentDetail.Length.ToString() : null;
            }
        }
    }
}
