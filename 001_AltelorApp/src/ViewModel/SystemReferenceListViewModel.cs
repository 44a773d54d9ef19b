/*
 * Backs the system reference list. SearchText holds the user's text, and ExecuteLoadItemsCommand
 * asks SystemReferenceHelper for the matching references and replaces SystemReferences with a new
 * collection.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class SystemReferenceListViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts empty, so a first load sends an empty search string to the helper.
        /// </summary>
        private string searchText = string.Empty;
        private ObservableCollection<SystemReference> systemReferences = new ObservableCollection<SystemReference>();

        public SystemReferenceListViewModel()
        {
            this.Title = "System References";
        }

        public ObservableCollection<SystemReference> SystemReferences
        {
            get
            {
                return this.systemReferences;
            }
            set
            {
                this.systemReferences = value;
                this.OnPropertyChanged(nameof(SystemReferences));
            }
        }
        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                this.searchText = value;
                this.OnPropertyChanged(nameof(SearchText));
            }
        }

        /// <summary>
        /// The collection is replaced rather than its items, so bindings must follow the
        /// SystemReferences property, and the old collection is left untouched.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            this.SystemReferences = new ObservableCollection<SystemReference>(await SystemReferenceHelper.GetSystemReferencesAsync(this.SearchText));
        }
    }
}
