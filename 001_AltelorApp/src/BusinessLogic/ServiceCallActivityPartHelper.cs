using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Reads and saves the parts recorded locally against a service call activity.
    /// </summary>
    public static class ServiceCallActivityPartHelper
    {
        public static Task<List<ServiceCallActivityPart>> GetServiceCallActivityPartsAsync(ServiceCallActivity serviceCallActivity)
        {
            return DatabaseHelper.GetAsyncConnection()
                .QueryAsync<ServiceCallActivityPart>("SELECT * FROM ServiceCallActivityPart WHERE ServiceCallActivity = ? ORDER BY Oid", serviceCallActivity.Oid);
        }

        /// <summary>
        /// A new part (Oid 0) is inserted so that it gets its own Oid.
        /// </summary>
        public static Task InsertOrReplaceAsync(ServiceCallActivityPart serviceCallActivityPart)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            return serviceCallActivityPart.Oid == 0 ? dbConnection.InsertAsync(serviceCallActivityPart) : dbConnection.InsertOrReplaceAsync(serviceCallActivityPart);
        }
    }
}
