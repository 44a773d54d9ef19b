/*
 * Response to a dealer-group message that echoes its MessageHeader and Operation and adds an
 * OperationStatus plus response code, originator, short description and detail strings.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.MitaRen
{
    [DataContract]
    public class ObResponse
    {
        [DataMember]
        public MessageHeader MessageHeader { get; set; }
        [DataMember]
        public Operation Operation { get; set; }
        [DataMember]
        public OperationStatus OperationStatus { get; set; }
        [DataMember]
        public String ResponseCode { get; set; }
        [DataMember]
        public String ResponseOriginator { get; set; }
        [DataMember]
        public String ResponseShortDescription { get; set; }
        [DataMember]
        public String ResponseDetails { get; set; }
    }
}
