/*
 * One consignment item, described by type name, item count, weight and three dimensions and linked
 * to a sale shipment by Oid. It serves both as a data contract and as a SQLite table row keyed by
 * an auto-incremented Oid.
 */
using Altelor.Core.DataTransferObjects.External;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
{
    [DataContract]
    [Serializable]
    public class ConsignmentDetail : IKey
    {
        public ConsignmentDetail()
        {
            // The shipment link starts at -1, not 0, until a caller assigns one.
            SaleShipmentOid = -1;
        }

        [DataMember]
        public string TypeName { get; set; }

        /// <summary>
        /// Stored in the SaleShipment column and serialized under that name, while code uses
        /// SaleShipmentOid.
        /// </summary>
        [Column("SaleShipment")]
        [DataMember(Name = "SaleShipment")]
        public int SaleShipmentOid { get; set; }

        [DataMember]
        public int Item { get; set; }

        [DataMember]
        public int Weight { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public int Length { get; set; }

        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int Oid { get; set; }

        [Ignore]
        public SaleShipment SaleShipment { get; set; }
    }
}
