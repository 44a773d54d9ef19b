/*
 * Sales opportunity linked to an account by AccountCode, with stage, probability, amount and
 * products, plus Status, UserMessage and TechnicalMessage strings. OpportunityCode,
 * OpportunityName, Stage and Probability are required, so a message lacking any of them fails to
 * deserialize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.Salesforce
{
    [DataContract]
    public class Opportunity
    {
        #region Public Properties

        [DataMember]
        public string SalesForceId { get; set; }

        [DataMember(IsRequired = true)]
        public string OpportunityCode { get; set; }

        [DataMember(IsRequired = true)]
        public string OpportunityName { get; set; }

        [DataMember]
        public string OpportunityOwner { get; set; }

        /// <summary>
        /// Nullable and optional, so an opportunity without a close date stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime? CloseDate { get; set; }

        [DataMember]
        public string PrimaryCampaignSource { get; set; }

        [DataMember(IsRequired = true)]
        public string Stage { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        /// <summary>
        /// Optional, while Probability below is required; an omitted ProbabilityPercent reads as
        /// zero.
        /// </summary>
        [DataMember]
        public int ProbabilityPercent { get; set; }

        /// <summary>
        /// Required: the element must be present, though a value of 0 is accepted.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Probability { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string NextStep { get; set; }

        [DataMember]
        public string LeadSource { get; set; }

        [DataMember]
        public List<Product> Product { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string UserMessage { get; set; }

        [DataMember]
        public string TechnicalMessage { get; set; }

        #endregion
    }
}
