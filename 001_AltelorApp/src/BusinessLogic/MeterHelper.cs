/*
 * Returns from the local database every Meter row whose Machine column holds the given machine's
 * Oid, in no set order.
 */
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class MeterHelper
    {
        public static async Task<IEnumerable<Meter>> GetMetersAsync(Machine machine)
        {
            return await DatabaseHelper.GetAsyncConnection()
                    .QueryAsync<Meter>("SELECT * FROM Meter WHERE Machine =?",machine.Oid);
        }
    }
}
