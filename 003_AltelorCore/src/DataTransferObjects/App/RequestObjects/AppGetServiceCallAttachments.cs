/*
 * Asks for one service call's attachments. ServiceCall is an int key, and
 * AppGetServiceCallAttachmentsResponse lists the FileAttachment items.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetServiceCallAttachments
    /// </summary>
    [DataContract]
    public class AppGetServiceCallAttachments
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public int ServiceCall { get; set; }
    }
}
