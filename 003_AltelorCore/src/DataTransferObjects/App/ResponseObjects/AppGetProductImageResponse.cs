/*
 * Returns the image of the requested product, or null when it has none.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetProductImageResponse
    {
        [DataMember]
        public ProductImage ProductImage { get; set; }
    }
}
