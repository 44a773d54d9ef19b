/*
 * Asks for one form report to download, sending the FormReport object with the usual request
 * header.
 */
using System.Runtime.Serialization;
namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppDownloadFormReport
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public FormReport FormReport { get; set; }
    }
}
