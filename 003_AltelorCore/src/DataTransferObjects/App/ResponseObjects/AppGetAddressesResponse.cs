/*
 * Returns the addresses changed since the request's LastUpdated as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetAddressesResponse
    {
        [DataMember]
        public List<Address> Addresses { get; set; }
    }
}
