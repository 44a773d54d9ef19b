/*
 * A serial number and a nullable in-stock flag, where null means unset.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class SerialNumber
    {
        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public bool? Instock { get; set; }
    }
}
