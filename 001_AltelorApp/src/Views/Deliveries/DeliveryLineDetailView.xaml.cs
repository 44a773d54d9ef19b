/*
 * Shows one delivery line and lets the user record its time and location, capture a signature or
 * photo, call or navigate to the customer, and complete it. Every edit is written straight back to
 * the local SQLite row through DatabaseHelper's async connection. The view model's DeliveryLine is
 * the shared state: switching lines sets SelectedObject and then calls UpdateBindings, which
 * rebinds the grid, time, signature image and the list of the delivery's other outstanding lines.
 * Completing the last undelivered line marks the delivery Posted, queues and runs a post
 * transaction, and returns to the root page.
 */
#nullable enable
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Acr.UserDialogs;
using Altelor.App.Enumerations;
using DLine = Altelor.Core.DataTransferObjects.App.DeliveryLine;

namespace Altelor.App.Views.Deliveries
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryLineDetailView : ContentPage, ICapturedSignatureHandler
    {

        public DeliveryLineDetailView()
        {
            InitializeComponent();
            PopulateToolbarItems(this);
        }

        /// <summary>
        /// Null when BindingContext is not a DeliveryLineDetailViewModel, so callers either use ?.
        /// or assume it is set.
        /// </summary>
        DeliveryLineDetailViewModel? ViewModel => BindingContext as DeliveryLineDetailViewModel;

        /// <summary>
        /// Called by the signature page through ICapturedSignatureHandler and also by
        /// PhotoButtonClicked, so a captured photo is stored in the same Signature field. Errors
        /// are shown to the user instead of being rethrown.
        /// </summary>
        public async Task HandleCapturedSignature(Stream? stream)
        {
            try
            {
                DLine? deliveryLine = ViewModel?.DeliveryLine;
                if (deliveryLine != null)
                {
                    // Overwrites any earlier signature with the full contents of the stream.
                    deliveryLine.Signature = stream.ReadFully();
                    SQLiteAsyncConnection conn = DatabaseHelper.GetAsyncConnection();
                    await conn.UpdateAsync(deliveryLine);

                    // Rebinding after the save makes SignatureImage show the new bytes and
                    // refreshes the outstanding list.
                    await UpdateBindings(ViewModel!);
                }
            }
            catch (Exception exception)
            {
                AltelorMaster.ShowErrorMessage(exception);
            }
        }


        public void PopulateToolbarItems(Page page)
        {
        }

        /// <summary>
        /// Called after every change of line. The grid is bound to the line itself, so its bindings
        /// resolve directly against DeliveryLine properties.
        /// </summary>
        public async Task UpdateBindings(DeliveryLineDetailViewModel deliveryLineViewModel)
        {
            BindingContext = deliveryLineViewModel;
            DeliveryLineDataGrid.BindingContext = deliveryLineViewModel.DeliveryLine;

            DLine? deliveryLine = deliveryLineViewModel.DeliveryLine;
            if (deliveryLine != null)
            {
                // Shows only the 24-hour time, for example 14:05. The date part is dropped.
                DeliveryLineDateEntry.Text = deliveryLine.DeliveryLineDate.ToString("HH:mm");

                if (deliveryLine.Signature != null)
                {
                    // FromStream takes a factory, so each image load wraps the same bytes in a
                    // fresh MemoryStream.
                    SignatureImage.Source = ImageSource.FromStream(() => new MemoryStream(deliveryLine.Signature));
                }
                else
                {
                    // Clearing the source stops the previous line's signature from showing after a
                    // switch.
                    SignatureImage.Source = null;
                }

                List<DeliveryLineDisplay> list = new List<DeliveryLineDisplay>();

                // The current line is removed by Oid, so the list shows only the other lines still
                // outstanding.
                IEnumerable<DLine> outstandingLines = (await DeliveryHelper.GetOutstandingDeliveryLinesAsync(deliveryLine.Delivery)).Where(l => l.Oid != deliveryLine.Oid);
                foreach (DLine item in outstandingLines)
                {
                    // Address parts are joined with single spaces, then any run of two or more
                    // spaces is collapsed. For example, "1 Main St", three empty parts and "Town"
                    // give "1 Main St    Town", which becomes "1 Main St Town".
                    DeliveryLineDisplay obj = new DeliveryLineDisplay
                    {
                        DeliveryLine = item,
                        CardIDWithName = item.DeliverToName + " (" + item.ContactName + ")",
                        AddressDisplay = Regex.Replace(item.CustomerAddressStreet1 + " " + item.CustomerAddressStreet2 + " " + item.CustomerAddressStreet3 + " " + item.CustomerAddressStreet4 + " " + item.CustomerAddressSuburb, " {2,}", " ")
                    };
                    list.Add(obj);
                }

                OutstandingDeliveryLinesListView.ItemsSource = list;
                // The height is computed after ItemsSource is assigned.
                OutstandingDeliveryLinesListView.HeightRequest = ViewHelper.GetHeight<DeliveryLineDisplay>(OutstandingDeliveryLinesListView);
                
            }
        }

        /// <summary>
        /// Copies the contact name and the customer address into an Address and hands it to
        /// AddressHelper for navigation.
        /// </summary>
        private async void AddressLabelTapped(Object? sender, EventArgs e)
        {
            try
            {
                if (ViewModel?.DeliveryLine != null)
                {
                    Address address = new Address();
                    address.DisplayName = ViewModel.DeliveryLine.ContactName;
                    address.Name = ViewModel.DeliveryLine.ContactName;
                    address.Street1 = ViewModel.DeliveryLine.CustomerAddressStreet1;
                    address.Street2 = ViewModel.DeliveryLine.CustomerAddressStreet2;
                    address.Street3 = ViewModel.DeliveryLine.CustomerAddressStreet3;
                    address.Street4 = ViewModel.DeliveryLine.CustomerAddressStreet4;
                    address.Suburb = ViewModel.DeliveryLine.CustomerAddressSuburb;
                    address.State = ViewModel.DeliveryLine.CustomerAddressState;
                    address.PostCode = ViewModel.DeliveryLine.CustomerAddressPostCode;

                    await AddressHelper.NavigateToAddress(address);
                }
            }
            catch (Exception exception)
            {
                AltelorMaster.ShowErrorMessage(exception);
            }

        }

        /// <summary>
        /// Assumes ViewModel and DeliveryLine are set, because of the null-forgiving operators. It
        /// marks the line delivered and saves it, then reloads the delivery's lines to decide
        /// whether anything remains.
        /// </summary>
        async Task CompleteDeliveryLine()
        {
            DLine deliveryLine = ViewModel!.DeliveryLine!;
            deliveryLine.IsDelivered = true;
            await DeliveryLineHelper.SaveDeliveryLine(deliveryLine);

            Altelor.Core.DataTransferObjects.App.Delivery delivery = deliveryLine.Delivery;
            // Find returns the first line whose IsDelivered is false, or null when every line is
            // delivered.
            DLine? outstandingDeliveryLine = (await DeliveryHelper.GetDeliveryLinesAsync(delivery)).Find(delegate (DLine l)
            {
                return !l.IsDelivered;
            });
            if (outstandingDeliveryLine == null)
            {
                SQLiteAsyncConnection conn = DatabaseHelper.GetAsyncConnection();
                delivery.Status = "Posted";
                await conn.InsertOrReplaceAsync(delivery);


                // The post item carries the delivery Oid and an empty string. ExecuteQueueAsync
                // then runs the queue straight away instead of leaving the item for later.
                await TransactionQueueHelper.Enqueue(TransactionQueueItemType.PostDelivery, delivery.Oid, string.Empty);
                await TransactionQueueHelper.ExecuteQueueAsync();

                // With the delivery posted, this page and any pages above the root are left.
                await Navigation.PopToRootAsync();
            }
            else
            {
                // Moves on to the next undelivered line and scrolls back to the top so its details
                // are visible.
                ViewModel.SelectedObject = outstandingDeliveryLine;
                await UpdateBindings(ViewModel);
                await ScrollView.ScrollToAsync(0.0, 0.0, animated: true);

            }
        }

        /// <summary>
        /// Stamps the current time on the line, and the device location when one is available. Any
        /// leftover loading indicator is hidden before a new one is shown.
        /// </summary>
        private async void DeliveryLineDateButtonClicked(object? sender, EventArgs e)
        {
            try
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Updating...", AltelorApplication.DefaultMaskType);
                DLine? deliveryLine = ViewModel?.DeliveryLine;
                if (deliveryLine != null)
                {
                    // Location failures are swallowed so the time is still recorded. Latitude and
                    // Longitude keep their previous values in that case.
                    try
                    {
                        Xamarin.Essentials.Location? location = await Geolocation.GetLocationAsync(
                            new GeolocationRequest(GeolocationAccuracy.Medium)
                        );

                        if (location != null)
                        {
                            deliveryLine.Latitude = location.Latitude;
                            deliveryLine.Longitude = location.Longitude;
                        }
                    }
                    catch
                    {
                        // Unable to get location
                    }

                    // DateTime.Now has Kind Local, so the ToLocalTime call below returns the same
                    // time.
                    deliveryLine.DeliveryLineDate = DateTime.Now;
                    SQLiteAsyncConnection conn = DatabaseHelper.GetAsyncConnection();
                    await conn.UpdateAsync(deliveryLine);
                    DeliveryLineDateEntry.Text = deliveryLine.DeliveryLineDate.ToLocalTime().ToString("HH:mm");
                }
            }
            catch (Exception exception)
            {
                UserDialogs.Instance.HideLoading();
                AltelorMaster.ShowErrorMessage(exception);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Normalises the typed text with ViewHelper.FormatTimeString, then rebuilds the date as
        /// today's date plus that time. The line's original date is replaced by today.
        /// </summary>
        private async void DeliveryLineDateEntryUnfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.DeliveryLine != null)
                {
                    DLine deliveryLine = ViewModel.DeliveryLine;
                    SQLiteAsyncConnection conn = DatabaseHelper.GetAsyncConnection();

                    DeliveryLineDateEntry.Text = ViewHelper.FormatTimeString(DeliveryLineDateEntry.Text);

                    // Builds text such as "yyyy-MM-dd 09:30" from today and the entry. If the text
                    // does not parse, the stored value is left unchanged and a warning is shown.
                    if (DateTime.TryParse(string.Format(string.Format("{0:yyyy-MM-dd} {1}", DateTime.Today, DeliveryLineDateEntry.Text)), out DateTime valueFrom))
                    {
                        deliveryLine.DeliveryLineDate = valueFrom;
                        await conn.UpdateAsync(deliveryLine);
                    }
                    else
                    {
                        await DisplayAlert("Warning", "Start Time has incorrect format ", "OK");
                    }
                }
            }
            catch (Exception exception)
            {
                AltelorMaster.ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Requires a signature, and an AcceptedBy value only once a signature exists, so at most
        /// one warning appears per tap.
        /// </summary>
        private async void NextButtonClicked(object? sender, EventArgs e)
        {
            bool Return = true;

            var deliveryLine = ViewModel.DeliveryLine;

            if (deliveryLine.Signature == null)
            {
                await DisplayAlert("Warning", "Signature is required", "OK");
                Return = false;
            }

            if (deliveryLine.Signature != null && string.IsNullOrEmpty(deliveryLine.AcceptedBy))
            {
                await DisplayAlert("Warning", "Accepted By is required", "OK");
                Return = false;
            }

            if (Return)
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Updating...", AltelorApplication.DefaultMaskType);

                    // The button stays disabled while completion runs, so a second tap cannot
                    // complete the line twice. The finally block re-enables it.
                    NextButton.IsEnabled = false;
                    await CompleteDeliveryLine();
                }
                catch (Exception exception)
                {
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(exception);
                }
                finally
                {
                    NextButton.IsEnabled = true;
                    UserDialogs.Instance.HideLoading();
                }
            }
        }


        /// <summary>
        /// Tapping a line in the outstanding list makes it the current line.
        /// </summary>
        private async void OnDeliveryLineItemSelected(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item is DeliveryLineDisplay deliveryLineDisplay)
                {
                    DLine deliveryLine = deliveryLineDisplay.DeliveryLine;
                    ViewModel.SelectedObject = deliveryLine;
                    await UpdateBindings(ViewModel);
                    await ScrollView.ScrollToAsync(0, 0, true);
                }
            }
            catch (Exception exception)
            {
                AltelorMaster.ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Any failure while opening the dialer is silently ignored.
        /// </summary>
        private void PhoneLabel_Clicked(object? sender, EventArgs e)
        {
            try
            {
                PhoneDialer.Open(ViewModel.DeliveryLine.CustomerPhone);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the signature page modally with this page as its handler, so
        /// HandleCapturedSignature receives the captured stream.
        /// </summary>
        private async void SignNowButtonClicked(object? sender, EventArgs e)
        {

            Signature signature = new Signature();
            signature.SignatureHandler = this;
            await Navigation.PushModalAsync(signature);

        }

        /// <summary>
        /// If the user cancels, photo is null and nothing changes.
        /// </summary>
        private async void PhotoButtonClicked(object? sender, EventArgs e)
        {

            var photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions
            {
                Title = "Capture a photo"
            });

            if (photo != null)
            {
                // The stream is disposed only after HandleCapturedSignature has read it fully.
                using var stream = await photo.OpenReadAsync();

                if (stream != null)
                {
                    await HandleCapturedSignature(stream);
                }
            }
        }
    }
}
