/*
 * Code-behind for the delivery detail screen, whose root layout stays hidden until UpdateBindings
 * has run. UpdateBindings loads the delivery's lines and builds display rows for the undelivered
 * ones only. It then sets the list height, the start button and the empty message, assigns the
 * view model as BindingContext and reveals the layout. Tapping a row opens a line detail view that
 * shares the current navigation. The start button asks for confirmation through Owner, runs the
 * view model's start command and then refreshes every binding.
 */
using Altelor.App.Common;
using Altelor.App.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.Deliveries
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class DeliveryDetailView : ScrollView, IDetailView
    {
        public Page Owner { get; set; }
        public string Title { get { return "Delivery"; } }

        public View View { get { return this; } }

        BaseViewModel IDetailView.ViewModel { get { return ViewModel; } }

        /// <summary>
        /// Null until UpdateBindings assigns BindingContext, and both event handlers read it
        /// without a check.
        /// </summary>
        private DeliveryDetailViewModel ViewModel { get { return base.BindingContext as DeliveryDetailViewModel; } }

        public DeliveryDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is async void, so exceptions must be caught here; an escaping one would not
        /// reach any caller.
        /// </summary>
        public async void OnDeliveryLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                var deliveryLineDisplay = args.Item as DeliveryLineDisplay;

                if (deliveryLineDisplay != null)
                {
                    var deliveryLineDetailViewModel = new DeliveryLineDetailViewModel()
                    {
                        CurrentNavigation = ViewModel.CurrentNavigation
                    };
                    var deliveryLine = deliveryLineDisplay.DeliveryLine;
                    // Gives the line a reference to its parent delivery before the line detail
                    // view model receives it.
                    deliveryLine.Delivery = ViewModel.Delivery;
                    deliveryLineDetailViewModel.SelectedObject = deliveryLine;

                    var deliveryLineDetailView = new DeliveryLineDetailView();
                    // The bindings are filled before the push, so the pushed page appears already
                    // populated.
                    await deliveryLineDetailView.UpdateBindings(deliveryLineDetailViewModel);

                    await Navigation.PushAsync(deliveryLineDetailView, true);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        public void PopulateToolbarItems(Page page)
        {

        }

        public async void StartDeliveryClicked(object sender, EventArgs args)
        {
            try
            {
                // The button is disabled during the alert and the command to block repeated
                // starts; the finally block re-enables it on every path, including errors.
                StartDeliveryButton.IsEnabled = false;

                var delivery = ViewModel.Delivery;

                // Owner must be set by the hosting page, and the result is true only when "Yes" is
                // tapped.
                var startQuestion = await Owner.DisplayAlert("Start Delivery?", "Do you want to start this delivery?", "Yes", "No");

                if (startQuestion)
                {
                    await ViewModel.ExecuteStartDeliveryCommand();

                    // An empty property name signals that all properties changed, so labels bound
                    // to Delivery re-read the updated values.
                    ViewModel.OnPropertyChanged(String.Empty);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                StartDeliveryButton.IsEnabled = true;
            }
        }

        public async Task UpdateBindings(DeliveryDetailViewModel deliveryDetailViewModel)
        {
            var delivery = deliveryDetailViewModel.Delivery;

            if (delivery != null)
            {
                // This label has no binding and is set directly.
                DeliveryTransactionNumberLabel.Text = $"SALDLY # {delivery.TransactionNumber}";

                // The fetched lines are stored on the delivery and then copied into an observable
                // collection on the view model.
                var deliveryLines = (delivery.Lines = await DeliveryHelper.GetDeliveryLinesAsync(delivery));
                deliveryDetailViewModel.DeliveryLines = new System.Collections.ObjectModel.ObservableCollection<DeliveryLine>(delivery.Lines);
                var deliveryLineDisplays = new List<DeliveryLineDisplay>();

                // With three lines of which one is delivered, two rows are built, the button shows
                // and the message hides. With no lines at all, Any is false and All is true, so
                // the button hides and the message shows.
                foreach (var deliveryLine in deliveryDetailViewModel.DeliveryLines.Where(l => l.IsDelivered == false))
                {
                    // The address joins five parts with spaces; Regex.Replace turns each run of
                    // adjacent spaces left by empty parts into one.
                    DeliveryLineDisplay deliveryLineDisplay = new DeliveryLineDisplay()
                    {
                        DeliveryLine = deliveryLine,
                        CardIDWithName = $"{deliveryLine.DeliverToName} ({deliveryLine.ContactName})",
                        AddressDisplay = Regex.Replace($"{deliveryLine.CustomerAddressStreet1} {deliveryLine.CustomerAddressStreet2} {deliveryLine.CustomerAddressStreet3} {deliveryLine.CustomerAddressStreet4} {deliveryLine.CustomerAddressSuburb}", " {2,}", " ")
                    };

                    deliveryLineDisplays.Add(deliveryLineDisplay);
                }

                ListDeliveryLine.ItemsSource = deliveryLineDisplays;

                StartDeliveryButton.IsVisible = deliveryDetailViewModel.DeliveryLines.Any(l => l.IsDelivered == false);
                NoLineData.IsVisible = deliveryDetailViewModel.DeliveryLines.All(l => l.IsDelivered == true);

                ListDeliveryLine.HeightRequest = ViewHelper.GetHeight<DeliveryLineDisplay>(ListDeliveryLine);
            }

            // When Delivery is null, only the context is set and the layout is revealed with an
            // empty list.
            BindingContext = deliveryDetailViewModel;
            deliveryDetailViewModel.OnPropertyChanged(String.Empty);

            StackLayout.IsVisible = true;

        }

        /// <summary>
        /// The argument must be a DeliveryDetailViewModel, since the as-cast yields null otherwise
        /// and the overload reads its Delivery at once.
        /// </summary>
        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            await UpdateBindings(viewModel as DeliveryDetailViewModel);
        }
    }
}
