/*
 * Shows a customer card in a scrolling detail view that a host page drives through IDetailView.
 * UpdateBindings must run first: it loads the selected card through CardHelper, sets the
 * CardViewModel as binding context, then fills the labels and the contact and address lists from
 * that model. The tap handlers read the same view model to open a map, a person detail page, the
 * phone dialer or an email draft.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Altelor.App.Views.Cards
{
    public partial class CardDetailView : ScrollView, IDetailView
    {
        public CardDetailView()
        {
            InitializeComponent();
        }

        public Page Owner { get; set; }

        string IDetailView.Title => "Customer";

        View IDetailView.View => this;

        BaseViewModel IDetailView.ViewModel => ViewModel;

        /// <summary>
        /// Yields null whenever BindingContext is not a CardViewModel, so the handlers below depend
        /// on UpdateBindings having run.
        /// </summary>
        private CardViewModel ViewModel => BindingContext as CardViewModel;

        public async void AddressList_ItemTapped(object sender, ItemTappedEventArgs args)
        {
            // Only an AddressDisplay wrapping a non-null Address is acted on; any other tapped
            // item is ignored.
            if ((args.Item as AddressDisplay)?.Address is Address address)
            {
                AddressHelper.NavigateToAddress(address);
            }
        }

        public async void ContactList_ItemTapped(object sender, ItemTappedEventArgs args)
        {
            if (args.Item is Person person)
            {
                var model = new PersonDetailViewModel
                {
                    SelectedObject = person,
                };

                var page = new Persons.PersonDetailView();
                page.UpdateBindings(model);

                await Navigation.PushAsync(page);
            }
        }

        void IDetailView.PopulateToolbarItems(Page page)
        {
        }

        /// <summary>
        /// The card is loaded before it becomes the binding context and before the labels are
        /// filled from it.
        /// </summary>
        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            if (viewModel is CardViewModel cardsViewModel)
            {
                var card = cardsViewModel.SelectedCard;

                await CardHelper.LoadAsync(card);

                BindingContext = cardsViewModel;

                UpdateDetails(card);
            }

            ViewModel.OnPropertyChanged(string.Empty);
        }

        private void TapAddressGesture_Tapped(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.ShowCustormerAddressMapCommand.Execute(null);
            }
        }

        private void PhoneLabel_Clicked(object sender, EventArgs e)
        {
            // Any exception from the dialer is swallowed, so the tap then does nothing.
            try
            {
                PhoneDialer.Open(this.ViewModel.SelectedCard.Phone);
            }
            catch
            {
            }
        }

        private async void EmailLabel_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Xamarin.Essentials.Email.ComposeAsync(new Xamarin.Essentials.EmailMessage
                {
                    To = { this.ViewModel.SelectedCard.Email },
                });
            }
            catch
            {
            }
        }

        private void UpdateDetails(Card card)
        {
            if (card != null)
            {
                // On Android the details grid stays hidden while the labels and list heights
                // change, and it is shown again below.
                if (Device.RuntimePlatform == Device.Android)
                {
                    GrdDetails.IsVisible = false;
                }

                // A default date or one in year 1900 shows as blank; other dates show as
                // day/month/year with two-digit day and month.
                LastSaleInvoiceLabel.Text = (card.LastSaleInv == default || card.LastSaleInv.Year == 1900) ? string.Empty : card.LastSaleInv.ToString("dd/MM/yyyy");
                RankLabel.Text = card.Rank.ToString();
                // "C" formats the amount as currency in the current culture.
                TotalLabel.Text = card.Total.ToString("C");
                OverdueLabel.Text = card.Overdue.ToString("C");

                ContactList.ItemsSource = ViewModel.Persons;
                NoPersonData.IsVisible = !ViewModel.Persons.Any();
                // The height is requested after ItemsSource is set and is worked out by ViewHelper
                // from this list.
                ContactList.HeightRequest = ViewHelper.GetHeight<Person>(ContactList);

                // Addresses are wrapped in AddressDisplay, which is the item type
                // AddressList_ItemTapped expects.
                AddressList.ItemsSource = ViewModel.Addresses.Select(l => new AddressDisplay(l)).ToList();
                NoAddressData.IsVisible = !ViewModel.Addresses.Any();
                AddressList.HeightRequest = ViewHelper.GetHeight<AddressDisplay>(AddressList);

                if (Device.RuntimePlatform == Device.Android)
                {
                    GrdDetails.IsVisible = true;
                }

                // The main layout is shown only after a non-null card has been filled in.
                MainStackLayout.IsVisible = true;
            }
        }
    }
}
