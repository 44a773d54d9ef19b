/*
 * Backs the settings screen. LoadSettingCommand copies the host, user name and environment in use
 * from AppServiceHelper into bindable properties, and three methods open the location, system
 * reference and transaction queue lists. Each of those methods creates a fresh list view and hands
 * it to ShowListView, which wraps the view in a page, adds its toolbar items, wires its appearance
 * to load it and pushes it on CurrentNavigation.
 */
using Altelor.App.Common;
using Altelor.App.Views.Locations;
using Altelor.App.Views.SystemReferences;
using Altelor.App.Views.TransactionQueue;
using Altelor.Core;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class SettingViewModel : BaseViewModel
    {
        private Command loadSettingCommand;
        private string hostName;
        private string userName;
        private AltelorEnvironment environment;

        public SettingViewModel()
        {
            this.Title = "Settings";
        }

        public string HostName
        {
            get
            {
                return this.hostName;
            }
            set
            {
                this.hostName = value;
                this.OnPropertyChanged(nameof(HostName));
            }
        }
        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
                this.OnPropertyChanged(nameof(UserName));
            }
        }
        public AltelorEnvironment Environment
        {
            get
            {
                return this.environment;
            }
            set
            {
                this.environment = value;
                this.OnPropertyChanged(nameof(Environment));
            }
        }
        public Command LoadSettingCommand
        {
            get
            {
                // Built on first read and reused afterwards, so all bindings share one Command.
                return this.loadSettingCommand ?? (this.loadSettingCommand = new Command(this.ExecuteLoadSettingCommand));
            }
        }

        /// <summary>
        /// Re-reads the connection settings in use; port 8206 is left off the host.
        /// </summary>
        private void ExecuteLoadSettingCommand()
        {
            var hostName = AppServiceHelper.HostName;
            // For example, host server with port 9000 shows as server:9000, while port 8206 or an
            // empty port shows server alone.
            if (!string.IsNullOrEmpty(AppServiceHelper.Port) && AppServiceHelper.Port != "8206")
            {
                hostName += ":" + AppServiceHelper.Port;
            }
            this.HostName = hostName;
            this.UserName = AppServiceHelper.UserName;
            this.Environment = AppServiceHelper.Environment;
        }

        public Task ExecuteShowLocationCommand()
        {
            return this.ShowListView(new LocationListView());
        }

        public Task ExecuteShowSystemReferenceCommand()
        {
            return this.ShowListView(new SystemReferenceListView());
        }

        public Task ExecuteShowTransactionQueueCommand()
        {
            return this.ShowListView(new TransactionQueueListView());
        }

        /// <summary>
        /// Pushes a list view on its own page; its first appearance runs an empty search.
        /// </summary>
        private async Task ShowListView(IListView listView)
        {
            // The page and its toolbar items are set on the view before the push, so they are in
            // place when the page first appears.
            var page = new ContentPage { Content = listView.View, Title = listView.PageTitle };
            listView.Page = page;
            listView.PopulateToolbarItems(page);
            page.Appearing += async (sender, e) =>
            {
                try
                {
                    // OnAppearing runs on every appearance, but the empty search runs only until
                    // it first succeeds. If SearchList throws, Initialized stays false and the
                    // next appearance searches again.
                    await listView.OnAppearing();
                    if (!listView.Initialized)
                    {
                        await listView.SearchList(string.Empty, null);
                        listView.Initialized = true;
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are shown to the user here instead of escaping the event handler.
                    Views.AltelorMaster.ShowErrorMessage(ex);
                }
            };
            // CurrentNavigation must be set, because unlike the service call screen nothing here
            // checks it.
            await this.CurrentNavigation.PushAsync(page);
        }
    }
}
