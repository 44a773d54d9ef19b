using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    /// <summary>
    /// Response from the Service App/ValidateCredentials
    /// </summary>
    [DataContract]
    public class AppValidateCredentialsResponse
    {
        /// <summary>
        /// For logged users
        /// </summary>
        [DataMember]
        public User LoggedUser { get; set; }
        /// <summary>
        /// For logged users
        /// </summary>
        [DataMember]
        public int WorkstationOid { get; set; }
        /// <summary>
        /// For failed logins
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
