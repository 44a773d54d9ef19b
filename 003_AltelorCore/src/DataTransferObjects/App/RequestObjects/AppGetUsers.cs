/*
 * Asks for users with the header and LastUpdated. AppGetUsersResponse answers with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetUsers
    /// </summary>
    [DataContract]
    public class AppGetUsers
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
