/*
 * Loads queued transactions matching Filter through TransactionQueueHelper and exposes them as a
 * bindable collection. A loading overlay is shown for the duration of the load.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Acr.UserDialogs;
using Xamarin.Forms;
using Altelor.App.Models;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    public class TransactionQueueListViewModel : BaseViewModel
    {
        public TransactionQueueListViewModel()
        {
            Title = "Transaction Queue";
        }

        /// <summary>
        /// Passed unchanged to the helper, so whatever the caller sets before loading decides which
        /// rows appear.
        /// </summary>
        public TransactionQueueFilter Filter { get; set; }

        Command loadItemsCommand;
        /// <summary>
        /// Created lazily so that the same Command instance is returned on every access.
        /// </summary>
        public Command LoadItemsCommand => loadItemsCommand ?? (loadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand()));
        
        ObservableCollection<Models.TransactionQueue> transactionQueues = new ObservableCollection<Models.TransactionQueue>();

        public ObservableCollection<Models.TransactionQueue> TransactionQueues
        {
            get => transactionQueues;
            set 
            { 
                transactionQueues = value; 
                OnPropertyChanged(nameof(TransactionQueues));
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            // Hiding first clears any overlay already on screen before the new message appears.
            UserDialogs.Instance.HideLoading();
            UserDialogs.Instance.ShowLoading("Loading queues items...", AltelorApplication.DefaultMaskType);

            try
            {
                var items = await TransactionQueueHelper.GetTransactionQueues(Filter);
                // Assigns a new collection rather than changing items in place, so the setter
                // raises PropertyChanged and the view rebinds.
                TransactionQueues = new ObservableCollection<Models.TransactionQueue>(items);
            }
            finally
            {
                // Runs even when loading throws, so the overlay cannot stay stuck. The exception
                // still propagates to the caller.
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
