/*
 * Carries a stocktake at a site: date, transaction and reference numbers, description, stocktake
 * mode, operator, status, lines and a deleted flag. Each StocktakeLine pairs a product's old
 * quantity with the quantity counted.
 */
using Altelor.Core.Interface;
using Altelor.Core.Enumerations;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/Stocktake")]

    public class Stocktake : ICompositeKey
    {
        /// <summary>
        /// Only the ids are set here. Unlike StockAdjustment, Status is left at the enum's default
        /// value.
        /// </summary>
        public Stocktake()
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
        public DateTime Date { get; set; }
        [DataMember]
        public int? SiteOid { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public StocktakeMode StocktakeMode { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        /// <summary>
        /// The type is written out in full because this file imports Altelor.Core.Enumerations, not
        /// the Portable namespace that holds TransactionStatus.
        /// </summary>
        [DataMember]
        public Altelor.Core.Portable.Enumerations.TransactionStatus Status { get; set; }
        [DataMember]
        public List<StocktakeLine> Lines { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
