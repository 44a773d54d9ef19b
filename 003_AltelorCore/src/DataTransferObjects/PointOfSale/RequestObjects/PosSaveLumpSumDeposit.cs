/*
 * Point-of-sale request recording a lump-sum deposit: the Oids of the shift lines whose funds were
 * deposited, the deposit date and an optional operator Oid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosSaveLumpSumDeposit
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public List<int> ShiftLinesOidDepositedFunds { get; set; }

        [DataMember]
        public DateTime DepositedDate { get; set; }

        [DataMember]
        public int? OperatorOid { get; set; }
    }
}
