/*
 * Reply to a database save: a success flag and the file name reported back.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppSaveLocalDatabaseResponse
    {
        [DataMember]
        public bool Result { get; set; }

        [DataMember]
        public string Filename { get; set; }
    }
}
