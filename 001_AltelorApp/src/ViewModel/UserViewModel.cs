/*
 * Fetches users once through UserHelper and caches them in Users. On each load it filters them by
 * SearchText and publishes the matches through MessagingCenter as "UserLookupLoaded" rather than
 * replacing the bound list. IsBusy prevents loads from overlapping.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System;
using Xamarin.Forms;
using System.Linq;

namespace Altelor.App.ViewModel
{
    public class UserViewModel : BaseViewModel
    {
        Command loadItemsCommand;
        User selectedUser;

        public UserViewModel()
        {
            Title = "Users";
        }
        
        public Command LoadItemsCommand => loadItemsCommand ?? (loadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand()));
        
        string searchText = string.Empty;
        public string SearchText
        {
            get => searchText;
            set 
            { 
                searchText = value; 
                OnPropertyChanged(nameof(SearchText));
            }
        }

        public User SelectedUser
        {
            get => selectedUser;
            set 
            { 
                selectedUser = value; 
                OnPropertyChanged(nameof(SelectedUser));
            }
        }

        ObservableCollection<User> users = new ObservableCollection<User>();
        public ObservableCollection<User> Users
        {
            get => users;
            set 
            {
                users = value;
                OnPropertyChanged(nameof(Users));
            }
        }

        private async Task ExecuteLoadItemsCommand()
        {
            // A load started while another is running returns immediately and publishes nothing.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // Users is fetched only when empty, so later loads reuse the cached list and only
                // reapply the search.
                if (Users == null || Users.Count == 0)
                {
                    var lookups = await UserHelper.GetUsers();
                    Users = new ObservableCollection<User>(lookups);
                }
            }
            catch
            {
                IsBusy = false;
                throw;
            }

            // Case-insensitive substring match on UserName. For example, SearchText "an" keeps
            // "Dana" and drops "Bob", and an empty search returns every user.
            var resultList = string.IsNullOrEmpty(SearchText) ? Users.ToList() : Users.Where(u => u.UserName.IndexOf(SearchText, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();

            IsBusy = false;

            // Subscribers receive a new list, and Users itself stays unfiltered.
            MessagingCenter.Send(this, "UserLookupLoaded", resultList);
        }
    }
}
