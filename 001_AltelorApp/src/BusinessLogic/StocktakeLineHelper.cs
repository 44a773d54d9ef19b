using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
  public static class StocktakeLineHelper
  {
    /// <summary>
    /// Queries the stocktake lines.
    /// </summary>
    /// <param name="stockTake">The stocktake whose lines are queried.</param>
    /// <returns name="stocktakeLines">the list of stocktake lines.</returns>
    public static async Task<List<StocktakeLine>> GetStocktakeLines(Stocktake stockTake)
    {
      // A null stocktake throws; the lines are ordered by product name for display.
      return await DatabaseHelper.GetAsyncConnection()
        .QueryAsync<StocktakeLine>("SELECT * from StocktakeLine WHERE Stocktake = ? ORDER BY ProductName",
          stockTake.Oid);
    }
  }
}
