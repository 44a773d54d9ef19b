using System;
using System.Threading.Tasks;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.Functions;
using Xamarin.Forms;

namespace Altelor.App.Common
{
    /// <summary>
    /// A list screen that ViewHelper.GeneratePage hosts alone (phone) or left of its detail view.
    /// </summary>
    public interface IListView
    {
        /// <summary>
        /// Raised with the chosen object when a row is selected.
        /// </summary>
        event EventHandler<DataEventArgs<object>> OnSelected;

        Page Page { get; set; }

        string PageTitle { get; }

        View View { get; }

        /// <summary>
        /// Set once the first search has run, so a split page does not search again on returning.
        /// </summary>
        bool Initialized { get; set; }

        object BindingContext { get; }

        Task OnAppearing();

        void PopulateToolbarItems(Page page);

        void RaiseSelectedItemChangedEvent();

        /// <summary>
        /// Reloads the list; key, when given, is the object to select again.
        /// </summary>
        Task SearchList(string searchText, IKey key);
    }
}
