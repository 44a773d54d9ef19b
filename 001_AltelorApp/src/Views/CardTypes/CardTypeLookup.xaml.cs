/*
 * A page for picking a card type. It asks the view model to load the list each time the page
 * appears, and reloads it through the same view model whenever the search text changes. A tapped
 * item is passed to any handler of OnSelected, and then the page removes itself from the
 * navigation stack.
 */
using System;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.CardTypes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardTypeLookup : ContentPage
    {
        public event EventHandler<DataEventArgs<CardType>> OnSelected;

        public CardTypeLookup()
        {
            InitializeComponent();

            BindingContext = new CardTypeViewModel();

            Appearing += async (sender, e) =>
            {
                await this.ViewModel.ExecuteLoadCardTypeTypesCommand();
            };
        }

        /// <summary>
        /// Returns null if BindingContext is ever set to something other than a CardTypeViewModel.
        /// </summary>
        CardTypeViewModel ViewModel => BindingContext as CardTypeViewModel;

        /// <summary>
        /// The event fires before the pop, so subscribers get the item while this page is still on
        /// the stack. The item is null if it is not a CardType.
        /// </summary>
        public async void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // The object of the items list. 
            OnSelected?.Invoke(this, new DataEventArgs<CardType>(args.Item as CardType));
            await Navigation.PopAsync(true);
        }

        private void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            this.SearchList(((SearchBar)sender).Text);
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.SearchList(e.NewTextValue);
        }

        private void SearchList(string searchText)
        {
            // The search text must be set before Execute, so that the command loads using the new
            // filter.
            ViewModel.SearchText = searchText;
            ViewModel.LoadCardTypeTypesCommand.Execute(null);
        }
    }
}
