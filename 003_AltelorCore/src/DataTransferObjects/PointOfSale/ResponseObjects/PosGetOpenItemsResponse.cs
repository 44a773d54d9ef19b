/*
 * Reply listing a customer's open items as OpenItem records, each with value, balance and
 * allocation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
    [DataContract]
    public class PosGetOpenItemsResponse
    {
        [DataMember]
        public List<OpenItem> CustomerOpenItems { get; set; }
    }
}
