/*
 * Answers a CompleteSale request with two unsigned transaction numbers, one labelled shipment and
 * one labelled invoice.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class CompleteSaleResponse
    {
        [DataMember]
        public uint ShipmentTransactionNumber { get; set; }
        [DataMember]
        public uint InvoiceTransactionNumber { get; set; }
    }
}
