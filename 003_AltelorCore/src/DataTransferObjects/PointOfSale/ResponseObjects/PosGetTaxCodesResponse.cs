/*
 * Wraps a list of TaxCode objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetTaxCodesResponse
  {
    [DataMember]
    public List<TaxCode> TaxCodes { get; set; }
  }
}
