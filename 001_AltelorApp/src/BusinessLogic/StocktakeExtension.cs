/*
 * Builds a display item for a stocktake line, showing the product ID and the counted quantity at
 * its location, or returns null for a null line.
 */
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.Views.Stocktakes;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.BusinessLogic
{
  public static class StocktakeExtension
  {
    public static async Task<StocktakeLineDisplay> ToDisplay(this StocktakeLine line)
    {
      StocktakeLineDisplay result = null;

      if (line != null)
      {
        result = new StocktakeLineDisplay
        {
          StocktakeLine = line,
          Text = line.ProductID
        };

        // A LocationOid of -1 skips the lookup and shows "N/A". A fetched location is stored on
        // the line, so later calls reuse it.
        if (line.Location == null && line.LocationOid != -1)
        {
          line.Location =
            await DatabaseHelper.GetObjectByKey<Location>(DatabaseHelper.GetAsyncConnection(), line.LocationOid);
        }

        result.Detail =
          $"{line.QuantityCounted} at location {line.Location?.Code ?? "N/A"}";
      }

      return result;
    }
  }
}
