/*
 * Shows a Xamarin.Forms list of locations that a host page drives through IListView. It creates
 * its own LocationListViewModel as binding context, raises OnSelected with each tapped Location,
 * and reloads the view model's items whenever a search runs.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Locations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationListView : StackLayout, IListView
    {
        public LocationListView()
        {
            InitializeComponent();
            BindingContext = new LocationListViewModel();
        }

        /* IListView Implementations */
        public event EventHandler<DataEventArgs<object>> OnSelected;
        public Page Page { get; set; }
        public string PageTitle => "Locations";
        public View View => this;
        public bool Initialized { get; set; }
        object IListView.BindingContext => BindingContext;

        /// <summary>
        /// Yields null if BindingContext is ever set to another type, so SearchList would then
        /// fail.
        /// </summary>
        public LocationListViewModel ViewModel => BindingContext as LocationListViewModel;

        public async Task OnAppearing(){}

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Tapped items that are not a Location are ignored.
            if (args.Item is Location data)
                OnSelected?.Invoke(sender, new DataEventArgs<object>(data));
        }

        public void PopulateToolbarItems(Page page){}

        public void RaiseSelectedItemChangedEvent()
        {
           
        }

        /// <summary>
        /// The key is not used here; setting SearchText before loading lets the reload filter by
        /// it.
        /// </summary>
        public async Task SearchList(string searchText, IKey key)
        {
            ViewModel.SearchText = searchText;
            await ViewModel.ExecuteLoadItemsCommand();
        }

        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // The key passed on is the view model's selected object.
            var text = (sender as SearchBar).Text;
            await SearchList(text, ViewModel.SelectedObject);
        }

    }
}
