/*
 * Request carrying a header and the app's local database as raw bytes to be saved.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppSaveLocalDatabase
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public byte[] Database { get; set; }
    }
}
