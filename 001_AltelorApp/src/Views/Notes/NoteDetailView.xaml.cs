/*
 * The host calls UpdateBindings, which points the grid at the selected note so the label shows its
 * Text, while the view binds to the whole view model.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Notes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoteDetailView : ScrollView, IDetailView
    {
        public NoteDetailView()
        {
            InitializeComponent();
        }

        #region Implementation of IDetailView

        public Page Owner { get; set; }
        public string Title => "Note";
        public View View => this;
        public BaseViewModel ViewModel => null;

        public void PopulateToolbarItems(Page page)
        {
        }

        public void UpdateBindings(NoteViewModel noteViewModel)
        {
            // An explicit context on the grid overrides the inherited one, so the label reads the
            // note, not the view model.
            GrdDetails.BindingContext = noteViewModel.SelectedNote;
            BindingContext = noteViewModel;
        }

        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            // Nothing is awaited, so the returned task is already complete.
            UpdateBindings(viewModel as NoteViewModel);
        }

        #endregion
    }
}
