/*
 * Holds one adjusted product with its name, an adjustment quantity and a reason, plus the three
 * local ids that the constructor sets to -1.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/StockAdjustmentLine")]

    public class StockAdjustmentLine : ICompositeKey
    {
        public StockAdjustmentLine()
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
        public string ProductName { get; set; }
        /// <summary>
        /// This is a single decimal with no separate direction field, and nothing here limits its
        /// sign.
        /// </summary>
        [DataMember]
        public decimal AdjustmentQuantity { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}
