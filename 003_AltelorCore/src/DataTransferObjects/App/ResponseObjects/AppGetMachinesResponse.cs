/*
 * Returns the machines changed since the request's LastUpdated; each carries its Meters.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetMachinesResponse
    {
        [DataMember]
        public List<Machine> Machines { get; set; }
    }
}
