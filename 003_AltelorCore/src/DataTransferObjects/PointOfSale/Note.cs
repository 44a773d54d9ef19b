/*
 * Holds a note attached to another record, which TargetType and TargetKey identify together. A
 * note can also link to a card or product. Its flags say where it is shown and whether it is
 * external.
 */
using Altelor.Core.Portable.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Note")]
    public class Note : ICompositeKey
    {
        public Note()
        {
            // -1 is used to indicate this object has not been added to the server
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
        public string Content { get; set; }
        [DataMember]
        public NoteType TargetType { get; set; }
        /// <summary>
        /// Composite key of the record the note belongs to; TargetType tells which kind of record
        /// that key refers to.
        /// </summary>
        [DataMember]
        public CompositeKey TargetKey { get; set; }
        [DataMember]
        public Card Card { get; set; }
        [DataMember]
        public int? ProductOid { get; set; }
        [DataMember]
        public bool DisplayOnSale { get; set; }
        [DataMember]
        public bool DisplayOnGiftRegistry { get; set; }
        [DataMember]
        public bool External { get; set; }
        /// <summary>
        /// Deletion is a flag, so deleted notes still travel with IsDeleted set.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
