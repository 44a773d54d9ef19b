/*
 * Asks which cached entities have changed. It sends the header plus one nullable LastUpdated
 * timestamp per entity, and AppGetRefreshOverviewResponse answers with an IsUpdated flag that has
 * the same prefix for each. For cards, a client sets CardLastUpdated to its last card sync and
 * reads CardIsUpdated in the reply. Because these are DateTime?, any timestamp can be left null,
 * unlike the non-nullable LastUpdated on the single-entity Get requests.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetRefreshOverview
    /// </summary>
    [DataContract]
    public class AppGetRefreshOverview
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        // Date ranges
        [DataMember]
        public DateTime? SiteLastUpdated { get; set; }
        /// <summary>
        /// To add an entity here, also add a matching IsUpdated flag in the response so the name
        /// pairs stay aligned.
        /// </summary>
        [DataMember]
        public DateTime? SystemReferenceLastUpdated { get; set; }
        [DataMember]
        public DateTime? UserLastUpdated { get; set; }
        [DataMember]
        public DateTime? CardTypeLastUpdated { get; set; }
        [DataMember]
        public DateTime? CardLastUpdated { get; set; }
        [DataMember]
        public DateTime? AddressLastUpdated { get; set; }
        [DataMember]
        public DateTime? PersonLastUpdated { get; set; }
        [DataMember]
        public DateTime? LocationLastUpdated { get; set; }
        [DataMember]
        public DateTime? ProductUnitLastUpdated { get; set; }
        [DataMember]
        public DateTime? ProductLastUpdated { get; set; }
        [DataMember]
        public DateTime? SaleShipmentLastUpdated { get; set; }
        [DataMember]
        public DateTime? StockTransferOutLastUpdated { get; set; }
        [DataMember]
        public DateTime? PurchaseReceiptLastUpdated { get; set; }
        [DataMember]
        public DateTime? StandardNoteLastUpdated { get; set; }
        [DataMember]
        public DateTime? MachineLastUpdated { get; set; }
        [DataMember]
        public DateTime? ServiceCallLastUpdated { get; set; }
        [DataMember]
        public DateTime? DeliveryLastUpdated { get; set; }
        [DataMember]
        public DateTime? NoteLastUpdated { get; set; }
    }
}
