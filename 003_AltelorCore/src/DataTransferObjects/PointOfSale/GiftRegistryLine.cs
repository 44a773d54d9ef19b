/*
 * Describes one product line on a GiftRegistry under the shared three-part key. It holds a line
 * number, a product reference and name, the price, the quantities required and supplied, a value,
 * its movements and a change type.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/GiftRegistryLine"), Serializable]
    public class GiftRegistryLine : ICompositeKey
    {
        /// <summary>
        /// The key parts start at -1; Movements has no initializer and stays null until assigned.
        /// </summary>
        public GiftRegistryLine()
        {
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }
        #region Properties

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public int? ProductOid { get; set; }
        [DataMember]
        public string ProductName { get; set; } = default;
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public decimal QuantityRequired { get; set; }
        [DataMember]
        public decimal QuantitySupplied { get; set; }
        /// <summary>
        /// Price, the two quantities and Value are independent decimals, and nothing here derives
        /// Value from Price times a quantity.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public List<GiftRegistryMovement> Movements { get; set; }
        /// <summary>
        /// ChangeType is a plain int with no named values defined here.
        /// </summary>
        [DataMember]
        public int ChangeType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; } = default;
        #endregion
    }
}
