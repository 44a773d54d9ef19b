/*
 * Holds only the three-part key shared by the ICompositeKey models, made of the server,
 * workstation and client record Oids, so a record can be referred to by key alone.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/CompositeKey"), Serializable]
    public class CompositeKey : ICompositeKey
    {
        /// <summary>
        /// Sets the same -1 starting values as the other keyed models; deserialized instances
        /// bypass this constructor.
        /// </summary>
        public CompositeKey()
        {
            ServerOid = -1;
            WorkstationOid = -1;
            ClientRecordOid = -1;
        }

        #region Properties

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }

        #endregion
    }
}
