/*
 * Carries one line of a sale between the till and the back office. It holds the product, the
 * quantity supplied, the price type, price, discount, tax code and value, plus an optional voucher
 * number, gift registry line and price code. Sale holds these lines in its Lines list.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;
using Altelor.Core.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/ProductLine")]
    public class ProductLine : ICompositeKey
    {
        /// <summary>
        /// Starts all three local ids at -1 rather than 0. DataContractSerializer does not run this
        /// constructor when it reads a line, so the -1 values hold only for lines built in code.
        /// </summary>
        public ProductLine()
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
        public string Type { get; set; }
        [DataMember]
        public int? ProductOid { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public decimal QuantitySupplied { get; set; }
        [DataMember]
        public PriceType PriceType { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public int? TaxCodeOid { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public GiftRegistryLine GiftRegistryLine { get; set; }
        [DataMember]
        public string PriceCode { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
