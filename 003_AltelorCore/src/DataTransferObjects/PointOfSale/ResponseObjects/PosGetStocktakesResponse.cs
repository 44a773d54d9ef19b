/*
 * Returns a list of Stocktake objects as the single member of the response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetStocktakesResponse
  {
    [DataMember]
    public List<Stocktake> Stocktakes { get; set; }
  }
}
