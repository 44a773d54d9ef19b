/*
 * Amount of a payment allocated to one open item, linked by that item's Oid; the empty constructor
 * leaves OpenItemOid at 0 and Allocated at zero.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/CustomerPaymentAllocation")]
    [Serializable]
    public class CustomerPaymentAllocation
    {
        #region Constructor

        public CustomerPaymentAllocation()
        {
        }

        #endregion

        #region Public Properties

        [DataMember]
        public int OpenItemOid { get; set; }

        [DataMember]
        public decimal Allocated { get; set; } 

        #endregion
    }
}
