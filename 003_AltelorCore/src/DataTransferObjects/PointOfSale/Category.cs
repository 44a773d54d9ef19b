/*
 * A product category, keyed by a single Oid, with its name and CategoryType. It serves pricing as
 * an ICategory.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Category")]
    public class Category : IKeyObject, ICategory
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public CategoryType CategoryType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
