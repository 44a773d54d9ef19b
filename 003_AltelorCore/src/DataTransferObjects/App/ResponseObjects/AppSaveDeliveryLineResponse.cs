/*
 * Returns one DeliveryLine in reply to AppSaveDeliveryLine, which also sends a single line.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppSaveDeliveryLineResponse
    {
        [DataMember]
        public DeliveryLine DeliveryLine { get; set; }
    }
}
