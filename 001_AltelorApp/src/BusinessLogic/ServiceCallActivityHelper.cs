using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Reads the activities recorded locally against a service call.
    /// </summary>
    public static class ServiceCallActivityHelper
    {
        /// <summary>
        /// The call's activities in date order, each linked back to the call.
        /// </summary>
        public static async Task<List<ServiceCallActivity>> GetServiceCallActivitiesAsync(ServiceCall serviceCall)
        {
            var activities = await DatabaseHelper.GetAsyncConnection()
                .QueryAsync<ServiceCallActivity>("SELECT * FROM ServiceCallActivity WHERE ServiceCall = ? ORDER BY Date, Oid", serviceCall.Oid);
            foreach (var activity in activities)
            {
                activity.ServiceCall = serviceCall;
            }
            return activities;
        }
    }
}
