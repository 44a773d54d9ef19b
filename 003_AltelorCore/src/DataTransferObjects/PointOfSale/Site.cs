/*
 * Describes a trading site: identity, contact details, tax number, stocktake mode and start date,
 * gift voucher expiry days, region, head-office and trading flags, images and the automatic stock
 * adjustment setting. It is keyed by one Oid through IKeyObject rather than by the three local ids
 * that till records carry.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;
using Altelor.Core.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/Site")]

    public class Site : IKeyObject
    {
        /// <summary>
        /// This constructor sets nothing, so every member keeps its .NET default until assigned and
        /// no id starts at -1.
        /// </summary>
        public Site()
        {
        }
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string SiteID { get; set; }
        [DataMember]
        public string Abn { get; set; }
        [DataMember]
        public string WebSite { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Phone { get; set; }
        [DataMember]
        public StocktakeMode StocktakeMode { get; set; }
        [DataMember]
        public DateTime StocktakeStartDate { get; set; }
        [DataMember]
        public int GiftVoucherExpiryDays { get; set; }
        [DataMember]
        public int GiftVoucherExpiryExtensionDays { get; set; }
        [DataMember]
        public Region Region { get; set; }
        [DataMember]
        public bool HeadOffice { get; set; }
        /// <summary>
        /// Image, DocketImage and BackgroundImage are raw byte arrays that are null when absent and
        /// are sent inline with the site.
        /// </summary>
        [DataMember]
        public byte[] Image { get; set; }
        [DataMember]
        public byte[] DocketImage { get; set; }
        [DataMember]
        public byte[] BackgroundImage { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool Trading { get; set; }
        [DataMember]
        public bool AutomaticStockAdjustmentPointOfSale { get; set; }
    }
}
