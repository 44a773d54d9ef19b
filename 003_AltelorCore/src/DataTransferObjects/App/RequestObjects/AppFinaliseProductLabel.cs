/*
 * Finalises a product label, sending the full ProductLabel object together with the request
 * header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppFinaliseProductLabel
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public ProductLabel ProductLabel { get; set; }
    }
}
