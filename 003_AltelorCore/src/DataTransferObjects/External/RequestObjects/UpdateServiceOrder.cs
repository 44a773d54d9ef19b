/*
 * Data contract with a request header, a transaction number and string values for transaction
 * type, workflow status, order type and assigned user. Every property is a data member.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class UpdateServiceOrder
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        //Possible value: Job Sheet
        [DataMember]
        public string TransactionTypeCode { get; set; }
        //Possible values 'Consignments', 'Awaiting dispatch', ''..
        [DataMember]
        public string WorkflowStatusName { get; set; }
        //Possible value: 'Customer'
        [DataMember]
        public string OrderTypeName { get; set; }
        [DataMember]
        public string AssignedToUsername { get; set; }
    }
}
