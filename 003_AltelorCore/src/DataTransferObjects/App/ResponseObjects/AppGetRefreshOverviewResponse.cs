/*
 * Answers AppGetRefreshOverview with one nullable flag per entity. Each flag pairs by name prefix
 * with that request's LastUpdated field, so SiteLastUpdated is answered by SiteIsUpdated. The
 * client can then decide, entity by entity, which Get request to repeat.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetRefreshOverviewResponse
    {
        /// <summary>
        /// Every flag is a bool?, so each can be true, false or null. A check such as CardIsUpdated
        /// == true treats null like false, but casting a null flag straight to bool throws
        /// InvalidOperationException.
        /// </summary>
        [DataMember]
        public bool? SiteIsUpdated { get; set; }
        [DataMember]
        public bool? SystemReferenceIsUpdated { get; set; }
        [DataMember]
        public bool? UserIsUpdated { get; set; }
        [DataMember]
        public bool? CardTypeIsUpdated { get; set; }
        [DataMember]
        public bool? CardIsUpdated { get; set; }
        [DataMember]
        public bool? AddressIsUpdated { get; set; }
        [DataMember]
        public bool? PersonIsUpdated { get; set; }
        [DataMember]
        public bool? LocationIsUpdated { get; set; }
        [DataMember]
        public bool? ProductUnitIsUpdated { get; set; }
        [DataMember]
        public bool? ProductIsUpdated { get; set; }
        [DataMember]
        public bool? SaleShipmentIsUpdated { get; set; }
        [DataMember]
        public bool? StockTransferOutIsUpdated { get; set; }
        [DataMember]
        public bool? PurchaseReceiptIsUpdated { get; set; }
        [DataMember]
        public bool? StandardNoteIsUpdated { get; set; }
        [DataMember]
        public bool? MachineIsUpdated { get; set; }
        [DataMember]
        public bool? ServiceCallIsUpdated { get; set; }
        [DataMember]
        public bool? DeliveryIsUpdated { get; set; }
        [DataMember]
        public bool? NoteIsUpdated { get; set; }
    }
}
