/*
 * Backs the standard note picker. SearchText holds the user's text, and ExecuteLoadItemsCommand
 * asks StandardNoteHelper for the matching notes and replaces StandardNotes with a new collection.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class StandardNoteLookupViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts empty, so a load before any typing passes an empty string to the helper.
        /// </summary>
        private string searchText = string.Empty;
        private ObservableCollection<StandardNote> standardNotes = new ObservableCollection<StandardNote>();

        public StandardNoteLookupViewModel()
        {
            this.Title = "Select Standard Note";
        }

        public ObservableCollection<StandardNote> StandardNotes
        {
            get
            {
                return this.standardNotes;
            }
            set
            {
                this.standardNotes = value;
                this.OnPropertyChanged(nameof(StandardNotes));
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
        /// Each load sends a new collection through the setter, so views must bind to the
        /// StandardNotes property rather than keep the old collection instance.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            this.StandardNotes = new ObservableCollection<StandardNote>(await StandardNoteHelper.GetStandardNotesAsync(this.SearchText));
        }
    }
}
