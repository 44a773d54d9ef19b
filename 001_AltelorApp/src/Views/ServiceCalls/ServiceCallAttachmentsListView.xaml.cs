/*
 * Shows a service call's file attachments through a view model and opens an attachment when its
 * row is tapped. A tap downloads the file's bytes and MIME type, saves the bytes to a local file,
 * and then opens that file with the MIME type. A download with no data shows an alert instead.
 * Searching reloads the items without using the search text or key.
 */
using System;
using System.Threading.Tasks;

using Acr.UserDialogs;

using Altelor.App.Common;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.Functions;
using Altelor.App.ViewModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.ServiceCalls
{
    public partial class ServiceCallAttachmentsListView : StackLayout, IListView
    {
        /// <summary>
        /// Yields null if the binding context is replaced by another type, so members that use it
        /// rely on the constructor's assignment.
        /// </summary>
        private ServiceCallAttachmentsViewModel ViewModel { get => this.BindingContext as ServiceCallAttachmentsViewModel; }

        public ServiceCallAttachmentsListView(ServiceCall serviceCall)
        {
            InitializeComponent();
            // The view model gets this view's Navigation and the service call whose attachments it
            // loads.
            BindingContext = new ServiceCallAttachmentsViewModel()
            {
                CurrentNavigation = this.Navigation,
                SelectedServiceCall = serviceCall
            };
        }
        public async Task OnAppearing()
        {

        }

        public async void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Clearing the selection lets the same row be tapped again to reopen it.
            FileAttachmentsListView.SelectedItem = null;

            var fileAttachment = args.Item as FileAttachment;
            if (fileAttachment != null)
            {
                byte[] fileData;
                // Download returns a tuple whose first item is the bytes and whose second is the
                // MIME type.
                var response = await FileAttachmentHelper.Download(fileAttachment.Oid).ConfigureAwait(false);
                var mimeType = response.Item2;
                fileData = response.Item1;

                // Only a null byte array counts as a failed download, so an empty array still goes
                // to Save.
                if (fileData != null)
                {
                    var path = await Common.FileHelper.FileService().Save(fileData,fileAttachment.FileName).ConfigureAwait(false);
                    // When Save returns no path, the file is not opened and no alert is shown.
                    if(path!=null)
                    {
                        FileHelper.FileService().Open(path, mimeType);
                    }
                }
                else
                {
                    UserDialogs.Instance.Alert("Unable to download attachment from server. Please try again.");
                }               
            }
        }

        public void PopulateToolbarItems(Page page)
        {

        }

        public event EventHandler<DataEventArgs<object>> OnSelected;

        public void RaiseSelectedItemChangedEvent()
        {

        }

        public async Task SearchList(string searchText, IKey key)
        {
            await this.ViewModel.ExecuteLoadItemsCommand();
         
        }

        public Page Page { get; set; }

        public string PageTitle { get { return "Attachments"; } }

        public View View { get => this; }

        public bool Initialized { get; set; }

        /// <summary>
        /// The explicit implementation exposes the inherited BindingContext through IListView as
        /// read-only.
        /// </summary>
        object IListView.BindingContext { get => this.BindingContext; }
    }
}
