/*
 * Hosts a searchable list of system references, with its own SystemReferenceListViewModel as the
 * binding context. A search-bar submit passes the text to the view model, awaits its reload, then
 * shows the no-data panel when nothing came back.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.Functions;
using Altelor.Core.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.SystemReferences
{
    public partial class SystemReferenceListView : StackLayout, IListView
    {
        public event EventHandler<DataEventArgs<object>> OnSelected;
        public Page Page { get; set; }
        public string PageTitle => "System References";
        public View View => this;
        public bool Initialized { get; set; }
        /// <summary>
        /// Yields null if BindingContext is later replaced with an object of another type.
        /// </summary>
        public SystemReferenceListViewModel ViewModel => BindingContext as SystemReferenceListViewModel;
        public SystemReferenceListView()
        {
            InitializeComponent();

            // The view model receives this view's Navigation so it can push pages itself.
            BindingContext = new SystemReferenceListViewModel { CurrentNavigation = Navigation };
        }

        public async Task OnAppearing()
        {            
        }
        public void PopulateToolbarItems(Page page)
        {
            page.Title = PageTitle;
            Page = page;
        }
        public void RaiseSelectedItemChangedEvent()
        {
        }

        public async Task SearchList(string searchText, IKey key)
        {
            this.ViewModel.SearchText = searchText;
            await this.ViewModel.ExecuteLoadItemsCommand();

            // Checked after the awaited reload, so the panel reflects the new results rather than
            // the previous ones.
            StkNoData.IsVisible = this.ViewModel.SystemReferences.Count == 0;
        }
        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // A sender other than a SearchBar skips the search, but the master-page check below
            // still runs.
            var searchBar = sender as SearchBar;
            if (searchBar != null)
            {
                await SearchList(searchBar.Text, systemReferenceListView.SelectedItem as IKey);
            }

            if (ViewHelper.IsMasterPage(Page))
            {
                RaiseSelectedItemChangedEvent();
            }
        }

        /// <summary>
        /// Explicit interface member exposing the element's BindingContext to callers holding an
        /// IListView.
        /// </summary>
        object IListView.BindingContext => BindingContext;
    }
}
