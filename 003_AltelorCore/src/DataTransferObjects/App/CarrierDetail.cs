/*
 * Data contract for one carrier option: name, service and account strings, a decimal price and a
 * note, with no behaviour of its own.
 */
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
{
    [DataContract]
    [Serializable]
    public class CarrierDetail
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Service { get; set; }

        [DataMember]
        public string Account { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public string Note { get; set; }
    }
}
