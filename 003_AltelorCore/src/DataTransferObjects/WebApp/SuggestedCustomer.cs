/*
 * Holds one entry of a customer search result: the record's Oid, its card identifier and its name,
 * as listed by SuggestCustomersResponse.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp
{
    [Serializable]
    public class SuggestedCustomer
    {
        [DataMember]
        public Int32 Oid { get; set; }
        [DataMember]
        public String CardID { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
