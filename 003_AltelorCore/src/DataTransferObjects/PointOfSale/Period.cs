/*
 * Describes an accounting period by its date range and a Closed flag. ClosedTransactionTypes lists
 * the individual transaction types recorded as closed for the period.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Period")]
    public class Period
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string PeriodID { get; set; }
        [DataMember]
        public bool Closed { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Null until assigned. It is a separate field from Closed, so each can be set on its own.
        /// </summary>
        [DataMember]
        public List<TransactionType> ClosedTransactionTypes { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
