/*
 * Reports the outcome of a login: the user name, a success flag, an integration flag with its key
 * string, and the list of valid operator codes. These codes are the same kind of value that
 * CompleteSale, SaveOrder, SavePurchase and EdiPurchase send as OperatorCode.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class LoginResponse
    {
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public bool TyroIntegrationEnabled { get; set; }
        [DataMember]
        public string TyroApiKey { get; set; }
        [DataMember]
        public List<string> ValidOperatorCodes { get; set; }
    }
}
