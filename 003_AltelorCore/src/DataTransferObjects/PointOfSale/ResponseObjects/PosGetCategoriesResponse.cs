/*
 * Returns a list of Category objects as the single member of the response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetCategoriesResponse
  {
    [DataMember]
    public List<Category> Categories { get; set; }
  }
}
