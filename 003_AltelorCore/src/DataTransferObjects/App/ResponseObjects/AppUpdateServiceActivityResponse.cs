/*
 * Reports the outcome of a service activity update as one bool, which is false unless set.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppUpdateServiceActivityResponse
    {
        [DataMember]
        public bool Success { get; set; }
    }
}
