/*
 * One message explaining why the server refused a request.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class ValidationMessage
    {
        [DataMember]
        public string Message { get; set; }
    }
}
