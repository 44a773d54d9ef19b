/*
 * The outcome of one best-practice check, named by Code, with a description and details.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [DataContract]
    public class BestPracticeResult
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Fail, Warning and Ignored are independent bools, so any combination of them can be sent.
        /// </summary>
        [DataMember]
        public bool Fail { get; set; }

        [DataMember]
        public bool Warning { get; set; }

        [DataMember]
        public bool Ignored { get; set; }

        [DataMember]
        public string Details { get; set; }
    }
}
