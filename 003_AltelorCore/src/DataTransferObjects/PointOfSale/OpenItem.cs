/*
 * One open item on a customer account: Oid, date, type, unsigned transaction number, value,
 * balance and allocated amount. Value, Balance and Allocated are stored as three separate
 * decimals; none is computed from the others here.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/OpenItem")]
    [Serializable]
    public class OpenItem
    {
        #region Constructor

        public OpenItem()
        {
        }
        #endregion

        #region Public Properties

        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
        
        [DataMember]
        public string Type { get; set; }
       
        [DataMember]
        public uint TransactionNumber { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public decimal Balance { get; set; }

        [DataMember]
        public decimal Allocated { get; set; }

        #endregion
    }
}
