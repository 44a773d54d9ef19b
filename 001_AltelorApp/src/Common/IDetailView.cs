using System.Threading.Tasks;
using Altelor.App.ViewModel;
using Xamarin.Forms;

namespace Altelor.App.Common
{
    /// <summary>
    /// A detail screen that ViewHelper hosts in a page of its own (phone) or right of its list.
    /// </summary>
    public interface IDetailView
    {
        /// <summary>
        /// The page hosting the view; dialogs and toolbar items go through it.
        /// </summary>
        Page Owner { get; set; }

        string Title { get; }

        View View { get; }

        /// <summary>
        /// Null until UpdateBindings has run.
        /// </summary>
        BaseViewModel ViewModel { get; }

        void PopulateToolbarItems(Page page);

        Task UpdateBindings(BaseViewModel viewModel);
    }
}
