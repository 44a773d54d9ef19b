/*
 * Request registering a webhook: a name, the data type it watches, a criteria string and the URL
 * to call, with three independent flags choosing which events fire it.
 */
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class AttachWebhook
    {
        /// <summary>
        /// Gets or sets the request header.
        /// </summary>
        /// <value>The request header.</value>
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DataType { get; set; }

        /// <summary>
        /// Each flag is false when omitted, so a request that sets none of them selects no event.
        /// </summary>
        [DataMember]
        public bool FireOnNewObject { get; set; }

        [DataMember]
        public bool FireOnChanged { get; set; }

        [DataMember]
        public bool FireOnDeleted { get; set; }

        [DataMember]
        public string Criteria { get; set; }

        [DataMember]
        public string Url { get; set; }
    }
}
