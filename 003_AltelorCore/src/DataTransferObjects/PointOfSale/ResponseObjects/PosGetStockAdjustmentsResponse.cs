/*
 * Returns a list of StockAdjustment objects. The list is null if it was never assigned by the
 * sender.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetStockAdjustmentsResponse
  {
    [DataMember]
    public List<StockAdjustment> StockAdjustments { get; set; }
  }
}
