/*
 * Backs the customer list and the detail view of one card. LoadItemsCommand fills Cards from
 * CardHelper using the filter, the card type, the search text and the logged-in user. Setting
 * SelectedObject to a Card and calling LoadChildItems fills Addresses and Persons for it.
 * RefreshListCommand downloads cards, persons and addresses, then reloads the list. The map
 * commands pass an address to AddressHelper for navigation.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Enumerations;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
	public class CardViewModel : BaseViewModel
	{
		public enum CardFilterOption
		{
			MyCustomers,
			AllActiveCustomers,
			MyProspects,
			AllProspects,
			AllCustomersProspects,
		}

		/// <summary>
		/// Null is allowed and is passed unchanged to GetAllCustomersAsync. The constructor sets it
		/// to AllActiveCustomers.
		/// </summary>
		private CardFilterOption? cardFilter;

        public CardFilterOption? CardFilter
		{
			get => cardFilter;
			set
			{
				cardFilter = value;
				OnPropertyChanged(nameof(CardFilter));
			}
		}

		public enum LookupLoadType
		{
			Card,
			Customer,
			Supplier,
		}
		public LookupLoadType CardLookupLoadType { get; set; }

		private CardType cardType;

		public CardType CardType
		{
			get => cardType;
			set
			{
				cardType = value;
				OnPropertyChanged(nameof(CardType));
			}
		}

		private ObservableCollection<Address> addresses = new ObservableCollection<Address>();
		private ObservableCollection<Card> cards = new ObservableCollection<Card>();
		private ObservableCollection<Card> allCards = new ObservableCollection<Card>();
		private ObservableCollection<Card> lookupCards = new ObservableCollection<Card>();
		private ObservableCollection<Person> persons = new ObservableCollection<Person>();

		public ObservableCollection<Person> Persons
		{
			get => persons;
			set
			{
				persons = value;
				OnPropertyChanged(nameof(Persons));
			}
		}

		public ObservableCollection<Card> Cards
		{
			get => cards;
			set
			{
				cards = value;
				OnPropertyChanged(nameof(Cards));
			}
		}

		public ObservableCollection<Card> AllCards
		{
			get => allCards;
			set
			{
				allCards = value;
				OnPropertyChanged(nameof(AllCards));
			}
		}

		public ObservableCollection<Card> LookupCards
		{
			get => lookupCards;
			set
			{
				lookupCards = value;
				OnPropertyChanged(nameof(LookupCards));
			}
		}

		public ObservableCollection<Address> Addresses
		{
			get => addresses;
			set
			{
				addresses = value;
				OnPropertyChanged(nameof(Addresses));
			}
		}

		private string searchText = string.Empty;

		private Command loadItemsCommand;
		private Command loadPersonItemsCommand;
		private Command loadLookupItemsCommand;
		private Command refreshListCommand;
		private Command showCustormerAddressMapCommand;
		private Command showMapCommand;

		/// <summary>
		/// Each command is created on first access and then cached. The parameter from the UI is
		/// received but is not passed to ExecuteLoadItemsCommand.
		/// </summary>
		public Command LoadItemsCommand =>
			loadItemsCommand ?? (loadItemsCommand = new Command(async (object isScanned) => await ExecuteLoadItemsCommand().ConfigureAwait(false)));

		public Command LoadPersonItemsCommand =>
			loadPersonItemsCommand ?? (loadPersonItemsCommand = new Command(async () => await ExecuteLoadPersonItemsCommand().ConfigureAwait(false)));

		public Command LoadLookupItemsCommand =>
			loadLookupItemsCommand ?? (loadLookupItemsCommand = new Command(async () => await ExecuteLoadLookupItemsCommand().ConfigureAwait(false)));

		public Command RefreshListCommand =>
			refreshListCommand ?? (refreshListCommand = new Command(async () => await ExecuteRefreshListCommand()));

		public Command ShowCustormerAddressMapCommand =>
			showCustormerAddressMapCommand ?? (showCustormerAddressMapCommand = new Command(async () => await ExecuteShowCustormerAddressMapCommand().ConfigureAwait(false)));

		public Command ShowMapCommand =>
			showMapCommand ?? (showMapCommand = new Command(async () => await ExecuteShowMapCommand().ConfigureAwait(false)));


		/// <summary>
		/// Protect from executing RefreshListCommand or pulling to refresh "simultaneously" from UI
		/// </summary>
		private static int refreshListLock;

		/// <summary>
		/// Null whenever SelectedObject is not a Card, including before anything is selected.
		/// </summary>
		public Card SelectedCard
		{
			get => SelectedObject as Card;
		}

		private Address selectedAddress;

		public Address SelectedAddress
		{
			get => selectedAddress;
			set
			{
				selectedAddress = value;
				// A null value is stored without raising a change notification. Only non-null
				// selections notify bindings.
				if (selectedAddress != null)
				{
					OnPropertyChanged(nameof(SelectedAddress));
				}
			}
		}

		private Person selectedPerson;

		public Person SelectedPerson
		{
			get => selectedPerson;
			set
			{
				selectedPerson = value;
				if (selectedPerson != null)
				{
					OnPropertyChanged(nameof(SelectedPerson));
				}
			}
		}

		public string SearchText
		{
			get => searchText;
			set
			{
				searchText = value;
				OnPropertyChanged(nameof(SearchText));
			}
		}

		public CardViewModel() : base()
		{
			Title = "Customers";
            CardFilter = CardFilterOption.AllActiveCustomers;
		}

		public async Task ExecuteLoadItemsCommand()
		{
            // AltelorApplication.LoggedUser must be set, because its Oid is read here. The result
            // replaces Cards as a whole.
            var cardsList = await CardHelper.GetAllCustomersAsync(CardFilter, CardType, SearchText, AltelorApplication.LoggedUser.Oid);
            Cards = new ObservableCollection<Card>(cardsList);
		}

		/// <summary>
		/// Does nothing when no card is selected. ConfigureAwait(true) resumes on the captured
		/// context, so the collection setters raise their notifications there.
		/// </summary>
		public override async Task LoadChildItems()
		{
			if (SelectedCard != null)
			{
				var addressList = await AddressHelper.GetAddressByCardAsync(SelectedCard.ServerOid).ConfigureAwait(true);
				Addresses = new ObservableCollection<Address>(addressList);
				// Sets the card's Address to its first address flagged IsDelivery, or to null if
				// none is flagged. ExecuteShowCustormerAddressMapCommand reads this value.
				SelectedCard.Address = Addresses.FirstOrDefault(a => a.IsDelivery);

				var personList = await PersonHelper.GetPersonsByCardAsync(SelectedCard.ServerOid).ConfigureAwait(true);
				Persons = new ObservableCollection<Person>(personList);
			}
		}

		private async Task ExecuteLoadLookupItemsCommand()
		{
		}

		/// <summary>
		/// Assumes SelectedCard is set, since its ServerOid is read without a check. It selects the
		/// first person, or null if the list is empty, then publishes a List copy of Persons as
		/// PersonLoaded, with this view model as sender.
		/// </summary>
		private async Task ExecuteLoadPersonItemsCommand()
		{
			var personList = await PersonHelper.GetPersonsByCardAsync(SelectedCard.ServerOid);
			Persons = new ObservableCollection<Person>(personList);
			SelectedPerson = Persons.FirstOrDefault();
			MessagingCenter.Send(this, "PersonLoaded", Persons.ToList());
		}

		private async Task ExecuteRefreshListCommand()
		{
			// refreshListLock is static, so the guard covers every CardViewModel. Only a caller
			// that changes it from 0 to 1 runs the refresh; any overlapping call returns at once
			// without waiting.
			if (Interlocked.CompareExchange(ref refreshListLock, 1, 0) == 0)
			{
				try
				{
					await CardHelper.DownloadAsync(true, true, false);
					await PersonHelper.DownloadAsync(true, true, false);
					await AddressHelper.DownloadAsync(true, true, true);
					// Execute starts the reload and does not wait for it, so the lock is released
					// once the downloads finish.
					LoadItemsCommand.Execute(null);
				}
				finally
				{
					// Resets the lock even when a download throws, so later refreshes are not
					// blocked.
					Interlocked.CompareExchange(ref refreshListLock, 0, 1);
				}
			}
		}

		private async Task ExecuteShowCustormerAddressMapCommand()
		{
			if (SelectedCard?.Address != null)
			{
				// Fetches the address again by the Oid of the card's delivery address and
				// navigates to the first match. If there is no card, no delivery address or no
				// match, nothing opens.
				var addresses = new ObservableCollection<Address>(await AddressHelper.GetAddressByIdAsync(SelectedCard.Address.Oid));
				if (addresses.Count > 0)
				{
					AddressHelper.NavigateToAddress(addresses.First());
				}
			}
		}

		private async Task ExecuteShowMapCommand()
		{
			if (SelectedAddress != null)
			{
				AddressHelper.NavigateToAddress(SelectedAddress);
			}
		}
	}
}
