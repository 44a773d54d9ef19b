/*
 * One service call on a service order: workflow status, transaction type and number, optional
 * date, assignee and status, with lists of activities and meter counts. The transaction number is
 * a string here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class ServiceOrderCall
    {
        public string WorkflowStatusName { get; set; }

        public string TransactionTypeName { get; set; }

        public string TransactionNumber { get; set; }

        [DataMember(IsRequired = false)]
        public DateTime? Date { get; set; }

        [DataMember(IsRequired = false)]
        public string AssignedTo { get; set; }

        public string Status { get; set; }

        public IList<ServiceOrderCallActivity> Activities { get; set; }

        public IList<ServiceOrderCallMeterCount> MeterCounts { get; set; }
    }
}
