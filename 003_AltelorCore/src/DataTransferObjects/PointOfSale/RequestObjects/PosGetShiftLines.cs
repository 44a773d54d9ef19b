/*
 * Point-of-sale request for shift lines, passing the tender ID used for undeposited funds.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosGetShiftLines
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public string TenderIdUndepositedFunds { get; set; }
    }
}
