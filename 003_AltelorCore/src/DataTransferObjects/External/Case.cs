/*
 * A case tied to a customer by CustomerID, with a type code, name, dates, assignee, objective,
 * outcome, internal and external notes, and a list of Activity entries. CaseTypeCode and Name are
 * the members marked required.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Case
    {
        [DataMember(IsRequired  = false)]
        public string SiteID { get; set; }

        [DataMember(IsRequired  = true)]
        public string CaseTypeCode { get; set; }

        [DataMember(IsRequired  = true)]
        public string Name { get; set; }

        /// <summary>
        /// Date and DateDue are nullable, so a missing date stays null instead of turning into
        /// DateTime.MinValue as the non-nullable dates in the other contracts do.
        /// </summary>
        [DataMember(IsRequired  = false)]
        public DateTime? Date { get; set; }

        [DataMember(IsRequired  = false)]
        public string CustomerID { get; set; }

        [DataMember(IsRequired  = false)]
        public DateTime? DateDue { get; set; }

        [DataMember(IsRequired  = false)]
        public string AssignedTo { get; set; }

        [DataMember(IsRequired  = false)]
        public string Objective { get; set; }

        [DataMember(IsRequired  = false)]
        public string Outcome { get; set; }

        [DataMember(IsRequired  = false)]
        public string InternalNotes { get; set; }

        [DataMember(IsRequired  = false)]
        public string ExternalNotes { get; set; }

        /// <summary>
        /// An IList left null until assigned; each entry is an Activity with its own Date.
        /// </summary>
        [DataMember(IsRequired  = false)]
        public IList<Activity> Activities { get; set; }
    }
}
