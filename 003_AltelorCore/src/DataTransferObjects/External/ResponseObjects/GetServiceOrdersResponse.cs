/*
 * Reply holding the service orders found and an unsigned order count carried apart from the list's
 * own length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
    [DataContract]
    public class GetServiceOrdersResponse
    {
        [DataMember]
        public List<ServiceOrderGet> ServiceOrders { get; set; }

        [DataMember]
        public uint OrderCount { get; set; }
    }
}
