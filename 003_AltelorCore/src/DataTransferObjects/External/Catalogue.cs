/*
 * A product catalogue with an Oid, an optional CatalogueID, a name, a CatalogueType enum, start
 * and end dates and its CatalogueLine entries; the Order values 1 to 7 follow the declaration
 * order.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

using Altelor.Core.Enumerations;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Catalogue
    {
        [DataMember(IsRequired = true, Order = 1)]
        public int Oid { get; set; }

        [DataMember(IsRequired = false, Order = 2)]
        public string CatalogueID { get; set; }

        [DataMember(IsRequired = true, Order = 3)]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Order = 4)]
        public CatalogueType CatalogueType { get; set; }

        /// <summary>
        /// StartDate and EndDate are non-nullable, so an unset date holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 5)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = false, Order = 6)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true, Order = 7)]
        public List<CatalogueLine> CatalogueLines { get; set; }
    }
}
