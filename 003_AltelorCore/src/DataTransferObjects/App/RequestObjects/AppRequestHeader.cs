/*
 * Carries the environment, user credentials, device ID, operating system and app version. Every
 * request here embeds this object as its RequestHeader, so each call sends its own user name and
 * password along with the device and version details.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Contain all the information in the request header
    /// </summary>
    [DataContract]
    public class AppRequestHeader
    {
        [DataMember]
        public AltelorEnvironment Environment { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public string OperatingSystem { get; set; }

        [DataMember]
        public string AppVersion { get; set; }
    }
}
