/*
 * Returns the file attachments for one service call, in reply to AppGetServiceCallAttachments,
 * whose ServiceCall member carries that call's integer key.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    /// <summary>
    /// All the File Attachments for the Service Call
    /// </summary>
    public class AppGetServiceCallAttachmentsResponse
    {
        [DataMember]
        public List<FileAttachment> FileAttachments { get; set; }
    }
}
