/*
 * Lists standard notes from the view model and lets the user pick one. The list reloads with an
 * empty search each time the page appears or the search box is cleared, and with the box's text
 * when the search button is pressed; a no-data panel shows when the list comes back empty. Tapping
 * a row raises OnSelected with the tapped note.
 */
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.StandardNotes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandardNoteLookupView : ContentPage
    {
		public event System.EventHandler<DataEventArgs<StandardNote>> OnSelected;

		public StandardNoteLookupView ()
		{
			InitializeComponent();
            BindingContext = new StandardNoteLookupViewModel();

            // Runs on every appearance, so returning to the page resets the search and reloads.
            Appearing += async (sender, e) =>
            {
                await SearchList(string.Empty, null);
            };
		}

		public StandardNoteLookupViewModel ViewModel
		{
			get
			{
				return BindingContext as StandardNoteLookupViewModel;
			}
		}

		public void OnItemSelected(object sender, ItemTappedEventArgs args)
		{
			if (OnSelected != null)
			{
                var view = sender as ListView;
                if (view != null)
                {
                    // If the selected item is not a StandardNote, the as cast hands subscribers
                    // null.
                    OnSelected(this, new DataEventArgs<StandardNote>(view.SelectedItem as StandardNote));
                }
			}
		}

		public async Task SearchList(string searchText, IKey selectedObject)
		{
			ViewModel.SearchText = searchText;
			await ViewModel.ExecuteLoadItemsCommand();
			// Checked only after the awaited load, so the panel matches the finished list.
			StkNoData.IsVisible = ViewModel.StandardNotes.Count == 0;
		}

		async void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			// Only an emptied box reloads; other typing waits for the search button.
			if (string.IsNullOrEmpty(e.NewTextValue))
			{
				await SearchList(string.Empty, ViewModel.SelectedObject);
			}
		}

		async void SearchBar_SearchButtonPressed(object sender, System.EventArgs e)
		{
			SearchBar searchBar = (SearchBar)sender;
			await SearchList(searchBar.Text, ViewModel.SelectedObject);
		}
    }
}
