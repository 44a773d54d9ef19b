/*
 * Stores a named postal address with up to four street lines and an optional suburb reference. It
 * is identified by the server, workstation and client record key shared with the other
 * ICompositeKey models, and Card holds a list of these addresses.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// A way of storing postal addresses, usually attached to <see cref="Card"/>
    /// </summary>
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Address"), Serializable]
    public class Address : ICompositeKey
    {
        /// <summary>
        /// The key parts start at -1, so a newly built address differs from one keyed with zeros.
        /// The DataContract serializer creates instances without running constructors, so a payload
        /// that lacks a key member leaves that member at 0.
        /// </summary>
        public Address()
        {
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }

        #region Properties

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        [DataMember]
        public string Name { get; set; } = default;
        [DataMember]
        public string Street1 { get; set; } = default;
        [DataMember]
        public string Street2 { get; set; } = default;
        [DataMember]
        public string Street3 { get; set; } = default;
        [DataMember]
        public string Street4 { get; set; } = default;
        /// <summary>
        /// SuburbOid is nullable, so null means no suburb is referenced, which is distinct from Oid
        /// 0.
        /// </summary>
        [DataMember]
        public int? SuburbOid { get; set; } = default;

        #endregion
    }
}
