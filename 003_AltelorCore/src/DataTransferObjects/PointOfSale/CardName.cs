/*
 * Pairs an Oid with a name; both members start at their defaults, 0 and null, until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/CardName"), Serializable]
    public class CardName
    {
        #region Properties

        [DataMember]
        public int Oid { get; set; } = default;
        [DataMember]
        public string Name { get; set; } = default;

        #endregion
    }
}
