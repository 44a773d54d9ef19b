/*
 * One dated entry in a Case's Activities list, with an optional communication method and notes;
 * only Date is marked required.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Activity
    {
        [DataMember(IsRequired = true)]
        public DateTime Date { get; set; }

        [DataMember(IsRequired = false)]
        public string CommunicationMethod { get; set; }

        /// <summary>
        /// A plain bool, so false cannot be told apart from never set.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool Completed { get; set; }

        [DataMember(IsRequired = false)]
        public string Notes { get; set; }
    }
}
