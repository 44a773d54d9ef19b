using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Reads and saves the meter readings recorded locally against a service call.
    /// </summary>
    public static class ServiceCallMeterCountHelper
    {
        /// <summary>
        /// The call's meter counts, each with its Meter loaded (null when the meter is not stored).
        /// </summary>
        public static async Task<List<ServiceCallMeterCount>> GetMeterCountsAsync(ServiceCall serviceCall)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var meterCounts = await dbConnection.QueryAsync<ServiceCallMeterCount>("SELECT * FROM ServiceCallMeterCount WHERE ServiceCall = ? ORDER BY Oid", serviceCall.Oid);
            foreach (var meterCount in meterCounts)
            {
                meterCount.Meter = await DatabaseHelper.GetObjectByKey<Meter>(dbConnection, meterCount.MeterOid);
            }
            return meterCounts;
        }

        public static Task InsertOrReplaceAsync(ServiceCallMeterCount serviceCallMeterCount)
        {
            return DatabaseHelper.GetAsyncConnection().InsertOrReplaceAsync(serviceCallMeterCount);
        }
    }
}
