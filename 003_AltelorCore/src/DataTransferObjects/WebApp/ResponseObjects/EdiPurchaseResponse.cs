/*
 * Answers an EdiPurchase request with a flag saying whether sending succeeded, plus HTML markup
 * and a list of script strings for the front end to use.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class EdiPurchaseResponse
    {
        [DataMember]
        public bool SuccessfullySent { get; set; }

        [DataMember]
        public string Html { get; set; }

        [DataMember]
        public List<string> Scripts { get; set; }
    }
}
