/*
 * Gives the service call edit screen its call, taken from the shared selection, and a command that
 * opens the call's attachment list. The command wraps a ServiceCallAttachmentsListView in a new
 * page, hooks the page's appearance to load the list, and pushes the page on CurrentNavigation.
 */
using Altelor.App.Views;
using Altelor.App.Views.ServiceCalls;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    /// <summary>
    /// The service call the technician works on, and the way to its attachments.
    /// </summary>
    public class ServiceCallEditViewModel : BaseViewModel
    {
        private Command showAttachmentsView;

        public ServiceCallEditViewModel()
        {
            this.Title = "Service Call";
        }

        public ServiceCall ServiceCall
        {
            get
            {
                return this.SelectedObject as ServiceCall;
            }
        }

        /// <summary>
        /// Built on first read and reused afterwards, so every binding gets the same Command
        /// instance.
        /// </summary>
        public Command ShowAttachmentsView
        {
            get
            {
                return this.showAttachmentsView ?? (this.showAttachmentsView = new Command(async () => await this.ExecuteShowAttachmentsView()));
            }
        }

        /// <summary>
        /// Pushes the call's attachment list on its own page; it loads when first shown.
        /// </summary>
        private async Task ExecuteShowAttachmentsView()
        {
            // With no call there is nothing to show, and with no navigation there is nowhere to
            // push, so the tap does nothing.
            if (this.ServiceCall == null || this.CurrentNavigation == null)
            {
                return;
            }
            var listView = new ServiceCallAttachmentsListView(this.ServiceCall);
            var page = new ContentPage { Content = listView.View, Title = listView.PageTitle };
            listView.Page = page;
            // Appearing fires again each time the user comes back to this page, and the
            // Initialized flag limits the search to the first time. If SearchList throws,
            // Initialized stays false and the next appearance tries again, while the error is
            // shown as a message instead of escaping the handler.
            page.Appearing += async (sender, e) =>
            {
                try
                {
                    if (!listView.Initialized)
                    {
                        await listView.SearchList(string.Empty, null);
                        listView.Initialized = true;
                    }
                }
                catch (Exception ex)
                {
                    AltelorMaster.ShowErrorMessage(ex);
                }
            };
            await this.CurrentNavigation.PushAsync(page);
        }
    }
}
