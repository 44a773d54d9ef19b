/*
 * Returns the users to the app as one serialisable list, in reply to AppGetUsers.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetUsersResponse
    {
        [DataMember]
        public List<User> Users { get; set; }
    }
}
