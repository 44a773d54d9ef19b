/*
 * Pairs a MachineProduct key with a part product key, one row per pairing. The part's Product
 * object can be attached in memory but is neither stored nor serialized.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ProductPart: IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        [Indexed]
        public int MachineProduct { get; set; }

        /// <summary>
        /// Stored and serialized as PartProduct, so the Oid suffix never reaches the table or the
        /// wire.
        /// </summary>
        [Column("PartProduct")]
        [DataMember(Name="PartProduct")]
        public int PartProductOid { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Product PartProduct { get; set; }

        #endregion


    }

}
