/*
 * Returns the server's current local time.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetServerTimeResponse
    {
        [DataMember]
        public DateTime ServerTime { get; set; }
    }
}
