/*
 * Plain class with no serialization attributes, so any serializer applied to it goes by the
 * property names. It mirrors Account's key codes and Opportunity's status and message strings.
 */
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.External.Salesforce.ResponseObjects
{
    public class CreateUpdateAccountResponse
    {
        #region Public Properties

        public string SalesForceId { get; set; }
        public string CustomerCode { get; set; }
        public string MemberCode { get; set; }
        public string Status { get; set; }
        public string UserMessage { get; set; }
        public string TechnicalMessage { get; set; }

        public List<Contact> Contact { get; set; }
        public List<Opportunity> Opportunity { get; set; }

        #endregion
    }
}
