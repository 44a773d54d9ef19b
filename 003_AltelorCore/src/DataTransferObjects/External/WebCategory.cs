/*
 * Describes a web-shop category by name and description, and refers to its parent by a string, in
 * the same shape as Category.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class WebCategory
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ParentCategory { get; set; }
    }
}
