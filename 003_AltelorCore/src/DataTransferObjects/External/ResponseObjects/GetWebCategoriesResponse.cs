/*
 * Defines GetWebCategoriesResponse, whose name differs from the file name, wrapping a list of
 * WebCategory objects as its only member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
    [DataContract]
    public class GetWebCategoriesResponse
    {
        [DataMember]
        public List<WebCategory> WebCategories { get; set; }
    }
}
