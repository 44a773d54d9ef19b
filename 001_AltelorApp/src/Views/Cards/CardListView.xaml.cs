/*
 * Shows the card list bound to a CardViewModel it creates itself, and reports the tapped or
 * preselected Card through OnSelected. Toolbar items change the view model's filter or card type
 * and then rerun SearchList. SearchList copies the search bar text into the view model, updates
 * the filter label, reloads the cards and, on tablet or desktop, picks a card to select. A tap
 * raises the selection event, while after a search it is raised only when the host page is the
 * master page.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.App.Views.CardTypes;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardListView : StackLayout, IListView
    {
        /// <summary>
        /// Carries the selected Card; raised only when the list's selected item is a Card.
        /// </summary>
        public event EventHandler<DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }

        public string PageTitle => "Customers";

        public View View => this;

        public bool Initialized { get; set; }

        private CardViewModel ViewModel => BindingContext as CardViewModel;

        public CardListView()
        {
            InitializeComponent();
            // The view model receives this view's Navigation when it is created, before any search
            // runs.
            BindingContext = new CardViewModel
            {
                CurrentNavigation = Navigation
            };
        }

        public async Task OnAppearing()
        {
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            RaiseSelectedItemChangedEvent();
        }

        public void PopulateToolbarItems(Page page)
        {
            page.ToolbarItems.Add(new ToolbarItem("Filter", ViewHelper.GetButtonPath("Filter"), async () =>
            {
                // Enum names are shown through ToLabel; removing the spaces and parsing without
                // case turns a label back into its name, e.g. "Active only" into ActiveOnly.
                var result = await page.DisplayActionSheet("Filter Options", "Cancel", null, Enum.GetNames(typeof(CardViewModel.CardFilterOption)).Select(ToLabel).ToArray());
                // Cancel or a dismissed sheet fails the parse and leaves the filter unchanged.
                if (Enum.TryParse(result?.Replace(" ", string.Empty), true, out CardViewModel.CardFilterOption selected))
                {
                    ViewModel.CardFilter = selected;
                    await SearchList(SearchBar.Text, null);
                }
            }, ToolbarItemOrder.Secondary));

            page.ToolbarItems.Add(new ToolbarItem("Card Type", string.Empty, async () =>
            {
                // A card type already chosen can be cleared instead of replaced.
                if (ViewModel.CardType != null && await page.DisplayActionSheet("Card Type", "Cancel", null, "Select Card Type", "All Card Types") != "Select Card Type")
                {
                    ViewModel.CardType = null;
                    await SearchList(SearchBar.Text, null);
                    return;
                }

                // Reached when no card type is set or "Select Card Type" was picked; the lookup
                // page's selection sets the type and reruns the search.
                var lookup = new CardTypeLookup();
                lookup.OnSelected += async (sender, e) =>
                {
                    ViewModel.CardType = e.Data;
                    await SearchList(SearchBar.Text, null);
                };
                await page.Navigation.PushAsync(lookup);
            }, ToolbarItemOrder.Secondary));

            page.ToolbarItems.Add(new ToolbarItem("Refresh List", ViewHelper.GetButtonPath("Refresh"), () =>
            {
                // Runs the view model's command directly, so the filter label and list selection
                // are not updated here.
                ViewModel.RefreshListCommand.Execute(null);
            }, ToolbarItemOrder.Secondary));
        }

        public void RaiseSelectedItemChangedEvent()
        {
            if (ListCard.SelectedItem is Card item)
            {
                OnSelected?.Invoke(this, new DataEventArgs<object>(item));
            }
        }

        /// <summary>
        /// Always searches the search bar's text, so a host passing an empty string keeps the search.
        /// </summary>
        public async Task SearchList(string searchText, IKey key)
        {
            ViewModel.SearchText = SearchBar.Text;

            // E.g. a filter named ActiveCards with card type code TRD shows "Active cards, TRD";
            // with no card type only the filter label shows.
            filterLabel.Text = ToLabel(ViewModel.CardFilter.ToString()) + (ViewModel.CardType != null ? ", " + ViewModel.CardType.Code : string.Empty);

            await ViewModel.ExecuteLoadItemsCommand();

            if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                // With a key, the card with the same Oid is selected, or none if the reload
                // dropped it; without one, the first card, or none on an empty list.
                ListCard.SelectedItem = key != null ? ViewModel.Cards.FirstOrDefault(l => l.Oid == key.Oid) : ViewModel.Cards.FirstOrDefault();

                if (Page?.IsMasterPage() == true)
                {
                    RaiseSelectedItemChangedEvent();
                }
            }
        }

        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // Passing the current selection as the key keeps the same card selected after the
            // reload when it is still present.
            await SearchList(SearchBar.Text, ListCard.SelectedItem as IKey);
        }

        /// <summary>
        /// Spaces each inner capital and lowercases it, e.g. AllActiveCustomers becomes "All active customers".
        /// </summary>
        private static string ToLabel(string name)
        {
            return Regex.Replace(name, "\\B[A-Z]", m => " " + m.ToString().ToLower());
        }
    }
}
