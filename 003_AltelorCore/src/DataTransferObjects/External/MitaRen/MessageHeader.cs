/*
 * Header for dealer-group messages, holding transaction and source-transaction IDs, a date, a
 * source, a target, a store code and a decimal version. GetVersionNumber supplies that version
 * from the operation being sent.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.MitaRen
{
    [DataContract]
    public class MessageHeader
    {
        [DataMember]
        public String TransactionId { get; set; }
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public String Source { get; set; }
        [DataMember]
        public String Target { get; set; }
        [DataMember]
        public String StoreCode { get; set; }
        [DataMember]
        public String SourceTransactionId { get; set; }
        [DataMember]
        public decimal Version { get; set; }

        /// <summary>
        /// Maps each Operation to a fixed version. For example, ContractUpdate gives 0.5,
        /// CatalogueUpdate gives 0.4, and any operation not listed falls through to 0.2.
        /// </summary>
        public static decimal GetVersionNumber(Operation operation)
        {
            switch (operation)
            {
                case Operation.ContractUpdate:
                    // Convert.ToDecimal on a double rounds to 15 significant digits, so the double
                    // 0.3 becomes exactly decimal 0.3 rather than the double's long binary
                    // expansion.
                    return Convert.ToDecimal(0.5);
                case Operation.DeliveryNotification:
                case Operation.PriceUpdate:
                    return Convert.ToDecimal(0.3);
                case Operation.CatalogueUpdate:
                    return Convert.ToDecimal(0.4);
                case Operation.InvoiceUpload:
                case Operation.ImageUpload:
                case Operation.DealerOrder:
                    return Convert.ToDecimal(0.3);
                default:
                    return Convert.ToDecimal(0.2);
            }
        }
    }
}
