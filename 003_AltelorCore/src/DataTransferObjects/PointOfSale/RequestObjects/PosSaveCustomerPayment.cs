/*
 * Saves a CustomerPayment taken at a till, carried together with that till's request header in a
 * single message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosSaveCustomerPayment
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public CustomerPayment CustomerPayment { get; set; }
    }
}
