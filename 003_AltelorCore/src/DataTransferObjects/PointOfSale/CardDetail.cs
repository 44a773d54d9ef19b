/*
 * Summarises a card's trading history under an Oid. It holds years as a member, spend this year
 * and last year, visit frequency, average sale, and a list of per-product movement details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/CardDetail"), Serializable]
    public class CardDetail
    {
        #region Properties

        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public decimal YearsAsMember { get; set; }
        [DataMember]
        public decimal SpendThisYear { get; set; }
        [DataMember]
        public decimal SpendLastYear { get; set; }
        [DataMember]
        public decimal VisitFrequency { get; set; }
        [DataMember]
        public decimal AverageSale { get; set; }
        /// <summary>
        /// MovementDetails has no initializer, so the list is null unless the sender assigns it.
        /// </summary>
        [DataMember]
        public List<ProductMovementDetail> MovementDetails { get; set; }

        #endregion
    }
}
