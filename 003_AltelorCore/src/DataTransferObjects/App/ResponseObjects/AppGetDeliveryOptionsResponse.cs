/*
 * Reply to a delivery options request: a success flag and the delivery options, typed from the
 * general namespace.
 */
using Altelor.Core.DataTransferObjects.General;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetDeliveryOptionsResponse
    {
        [DataMember]
        public bool Result { get; set; }

        [DataMember]
        public DeliveryOptionResponse Options { get; set; }
    }
}
