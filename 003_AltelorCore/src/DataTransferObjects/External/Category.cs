/*
 * Describes a product category by name and description, and refers to its parent by a string
 * rather than by a nested Category object.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Category
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ParentCategory { get; set; }
    }
}
