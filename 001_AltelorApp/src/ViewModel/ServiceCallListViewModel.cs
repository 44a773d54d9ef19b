/*
 * Loads the service calls assigned to the logged user from the local database for the list screen.
 * ExecuteLoadItemsCommand starts from the user's calls, adds a status condition chosen by Filter,
 * sorts the result by Date and replaces ServiceCalls with it. Filter starts at AllOpen.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Lists the service calls assigned to the logged technician, narrowed by the chosen filter.
    /// </summary>
    public class ServiceCallListViewModel : BaseViewModel
    {
        private ServiceCallFilter filter = ServiceCallFilter.AllOpen;
        private ObservableCollection<ServiceCall> serviceCalls = new ObservableCollection<ServiceCall>();

        public ServiceCallListViewModel()
        {
            this.Title = "Service Calls";
        }

        public ServiceCallFilter Filter
        {
            get { return this.filter; }
            set
            {
                this.filter = value;
                this.OnPropertyChanged(nameof(Filter));
            }
        }

        public ObservableCollection<ServiceCall> ServiceCalls
        {
            get { return this.serviceCalls; }
            set
            {
                this.serviceCalls = value;
                this.OnPropertyChanged(nameof(ServiceCalls));
            }
        }

        /// <summary>
        /// Pending calls are worked on, Open ones are read-only; "All open" shows both.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            // LoggedUser must be set. Its Oid is read once, before the query is built.
            var userOid = AltelorApplication.LoggedUser.Oid;
            // Each later Where adds to this query, so the status test always applies on top of the
            // assignment test.
            var query = DatabaseHelper.GetAsyncConnection().Table<ServiceCall>().Where(l => l.AssignedToOid == userOid);
            switch (this.Filter)
            {
                case ServiceCallFilter.Pending:
                    query = query.Where(l => l.Status == TransactionStatus.Pending);
                    break;
                case ServiceCallFilter.Open:
                    query = query.Where(l => l.Status == TransactionStatus.Open);
                    break;
                // AllOpen and any other filter value land here and match Pending or Open, so calls
                // in any other status never appear in the list.
                default:
                    query = query.Where(l => l.Status == TransactionStatus.Pending || l.Status == TransactionStatus.Open);
                    break;
            }
            // Sorted ascending by Date, so the oldest call comes first.
            var list = await query.OrderBy(l => l.Date).ToListAsync();
            this.ServiceCalls = new ObservableCollection<ServiceCall>(list);
        }
    }
}
