/*
 * Holds one counted product in a stocktake: the product oid, its OldQuantity and the
 * QuantityCounted, plus a deleted flag and the three local ids that the constructor sets to -1.
 * Both quantities are sent as they are, and nothing here computes their difference.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/StocktakeLine")]
    public class StocktakeLine : ICompositeKey
    {
        public StocktakeLine()
        {
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }
        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        [DataMember]
        public int? ProductOid { get; set; }
        [DataMember]
        public decimal OldQuantity { get; set; }
        [DataMember]
        public decimal QuantityCounted { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
