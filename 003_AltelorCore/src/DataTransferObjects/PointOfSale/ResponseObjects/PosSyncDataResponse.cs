/*
 * Data contract response with a RequiredUpdate flag, a list of RequiredData strings and a Message,
 * all data members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
    [DataContract]
    public class PosSyncDataResponse
    {
        [DataMember]
        public bool RequiredUpdate { get; set; }
        [DataMember]
        public List<string> RequiredData { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
