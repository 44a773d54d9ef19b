/*
 * Holds the notes of one product for a list page: the command asks NoteHelper for the
 * SelectedProduct's notes and replaces Notes with a new collection, raising a change notification.
 * SelectedNote reads and writes the shared SelectedObject of the base view model, so it returns
 * null when that object is not a Note.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class NoteViewModel : BaseViewModel
    {
        private Command loadItemsCommand;
        private Product selectedProduct;
        private ObservableCollection<Note> notes = new ObservableCollection<Note>();

        public NoteViewModel()
        {
            this.Title = "Product Site";
        }

        public Command LoadItemsCommand
        {
            get
            {
                // Built lazily on first read and kept, so the same instance is bound each time.
                return this.loadItemsCommand ?? (this.loadItemsCommand = new Command(async () => await this.ExecuteLoadItemsCommand()));
            }
        }

        public ObservableCollection<Note> Notes
        {
            get
            {
                return this.notes;
            }
            set
            {
                this.notes = value;
                this.OnPropertyChanged(nameof(Notes));
            }
        }
        public Note SelectedNote
        {
            get
            {
                return this.SelectedObject as Note;
            }
            set
            {
                this.SelectedObject = value;
            }
        }
        public Product SelectedProduct
        {
            get
            {
                return this.selectedProduct;
            }
            set
            {
                this.selectedProduct = value;
                this.OnPropertyChanged(nameof(SelectedProduct));
            }
        }
        public async Task ExecuteLoadItemsCommand()
        {
            // With no product selected nothing is loaded and the previous Notes stay in place;
            // with a product selected, each run reloads.
            if (this.SelectedProduct != null)
            {
                List<Note> noteList = await NoteHelper.GetProductNotes(this.SelectedProduct);
                this.Notes = new ObservableCollection<Note>(noteList);
            }
        }
    }
}
