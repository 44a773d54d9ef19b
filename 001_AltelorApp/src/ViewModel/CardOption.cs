/*
 * Opens a detail page for the card with the given server key. It loads the card, then that card's
 * persons and addresses by its ServerOid, and puts them with the navigation into a new
 * CardViewModel. That view model is bound to a CardDetailView, which is pushed inside a
 * ContentPage. If no card matches the key, nothing is pushed.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Views.Cards;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Enumerations;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    public static class CardOption
    { 
        
        public static async Task ShowRelatedCard(int key, INavigation navigation)
        {
            var card = await CardHelper.GetCardByServerOidAsync(key).ConfigureAwait(true);

            if (card != null)
            {
                // Lookup both card, address & persons

                var personList = await PersonHelper.GetPersonsByCardAsync(card.ServerOid).ConfigureAwait(true);

                var persons = new ObservableCollection<Person>(personList);


                var addressList = await AddressHelper.GetAddressByCardAsync(card.ServerOid).ConfigureAwait(true);
                var addresses = new ObservableCollection<Address>(addressList);

                // Assign data to the view model             
                var cardViewModel = new CardViewModel
                {
                    CurrentNavigation = navigation,
                    SelectedObject = card,
                    Persons = persons,
                    Addresses = addresses
                };

                // Create the view...
                var cardDetailView = new CardDetailView();
                // The bindings are awaited before the push, so the page is already bound when it
                // appears. ConfigureAwait(true) above keeps these steps on the captured UI
                // context, where views are built.
                await cardDetailView.UpdateBindings(cardViewModel);
                await navigation.PushAsync(new ContentPage { Content = cardDetailView }, true);
            }
        }
    }
}
