/*
 * Returns the deliveries for the app as one list; each carries its Lines.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetDeliveriesResponse
    {
        [DataMember]
        public List<Delivery> Deliveries { get; set; }
    }
}
