using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Die data kontrak vir die update service activity web service metode
    /// </summary>
    [DataContract]
    public class AppUpdateServiceActivity
    {
        /// <summary>
        /// Die nodige inligting van die App.
        /// </summary>
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }
        /// <summary>
        /// Die diens oproep aktiwiteit.
        /// </summary>
        [DataMember]
        public ServiceCallActivity Activity { get; set; }
    }
}
