/*
 * Asks for one attachment. Here FileAttachment is an int key, not the FileAttachment type that the
 * attachments response lists.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppGetAttachment
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public int FileAttachment { get; set; }
    }
}
