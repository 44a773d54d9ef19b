/*
 * Contact person of an account synchronised with Salesforce, with the same Status, UserMessage and
 * TechnicalMessage strings that Opportunity reports back.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.Salesforce
{
    [DataContract]
    public class Contact
    {
        #region Public Properties

        [DataMember]
        public string SalesForceId { get; set; }

        [DataMember]
        public string ContactCode { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string UserMessage { get; set; }

        [DataMember]
        public string TechnicalMessage { get; set; }

        #endregion
    }
}
