/*
 * Returns a PDF as a raw byte array, which DataContract serialization writes as base64 text.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class GetPdfResponse
    {
        [DataMember]
        public byte[] Document { get; set; }
    }
}
