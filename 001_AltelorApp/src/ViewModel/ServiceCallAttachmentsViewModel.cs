/*
 * Loads the file attachments of one service call and keeps them in a bindable collection for an
 * attachments view. The view sets SelectedServiceCall first, then runs LoadItemsCommand. The fetch
 * happens only while the collection is still empty.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    public class ServiceCallAttachmentsViewModel : BaseViewModel
    {
        #region Fields
        private Command loadItemsCommand;
        private ServiceCall selectedServiceCall;
        /// <summary>
        /// Starts as an empty collection, so the Count check in the load works before the first
        /// fetch.
        /// </summary>
        private ObservableCollection<FileAttachment> fileAttachments = new ObservableCollection<FileAttachment>();
        #endregion Fields
        #region Constructors
        public ServiceCallAttachmentsViewModel()
        {
            this.Title = "Attachments";
        }
        #endregion Constructors
        #region Properties
        public Command LoadItemsCommand
        {
            get { return loadItemsCommand ?? (loadItemsCommand = new Command(async () => await this.ExecuteLoadItemsCommand())); }
        }

        public ObservableCollection<FileAttachment> FileAttachments
        {
            get { return fileAttachments; }
            set
            {
                fileAttachments = value;
                base.OnPropertyChanged("FileAttachments");
            }
        }

        public ServiceCall SelectedServiceCall
        {
            get { return selectedServiceCall; }
            set
            {
                selectedServiceCall = value;
                base.OnPropertyChanged("SelectedServiceCall");
            }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// Does nothing until a service call is selected. After one non-empty fetch, later calls
        /// keep the cached list, even if SelectedServiceCall changes. An empty result leaves Count
        /// at 0, so the next call queries the helper again.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            if (SelectedServiceCall != null)
            {
                if (this.FileAttachments.Count == 0)
                {
                    var fileAttachments = await ServiceCallHelper.GetFileAttachments(SelectedServiceCall.Oid);
                    FileAttachments = new ObservableCollection<FileAttachment>(fileAttachments);
                }
            }
        }
        #endregion Methods
    }
}
