/*
 * Returns a list of PurchaseOrder objects as the single member of the response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetPurchaseOrdersResponse
  {
    [DataMember]
    public List<PurchaseOrder> PurchaseOrders { get; set; }
  }
}
