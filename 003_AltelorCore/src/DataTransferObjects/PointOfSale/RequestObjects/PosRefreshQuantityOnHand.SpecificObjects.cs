/*
 * Requests quantity-on-hand figures with the till header, a LastUpdated time and a SpecificObjects
 * list of int ids.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    public partial class PosRefreshQuantityOnHand
    {
        /// <summary>
        /// Null unless set; when it is filled, each int names one object whose quantity should be
        /// sent back.
        /// </summary>
        [DataMember]
        public List<int> SpecificObjects { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
