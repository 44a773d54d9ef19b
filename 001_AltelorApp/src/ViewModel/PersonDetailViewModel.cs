/*
 * Holds the person being edited and a search string, and exposes the base view model's
 * SelectedObject as a Person, which is null when that object is of any other type.
 */
using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    public class PersonDetailViewModel : BaseViewModel
    {
        private Person editPerson;
        private string searchText = string.Empty;

        public PersonDetailViewModel()
        {
            this.Title = "Person";
        }

        public Person EditPerson 
        { 
            get
            {
                return this.editPerson;
            }
            set
            {
                this.editPerson = value;
                // A null value only clears the field; SetField is called only for a non-null
                // person, after the field already holds it.
                if (this.editPerson != null)
                {
                    this.SetField(ref this.editPerson, value);
                }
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
        public Person SelectedPerson
        {
            get
            {
                return this.SelectedObject as Person;
            }
        }
    }
}
