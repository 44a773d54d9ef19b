/*
 * Carries a price contract with its version, validity dates, the customers and sites it covers and
 * its ContractLine entries, all as settable properties with no logic. Coverage is given twice on
 * each side: AllCustomers beside CardType and Cards, and AllSites beside Region and Sites.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Contract
    {
        public Contract()
        {
            // Starts Oid at -1 rather than the int default of 0, so a contract built in code reads
            // -1 until an Oid is assigned.
            this.Oid = -1;
        }

        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public uint VersionNumber { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public bool AllCustomers { get; set; }

        [DataMember]
        public string CardType { get; set; }
        
        [DataMember]
        public List<string> Cards { get; set; }
        
        [DataMember]
        public bool AllSites { get; set; }
        
        [DataMember]
        public string Region { get; set; }
        
        [DataMember]
        public List<string> Sites { get; set; }

        [DataMember]
        public List<ContractLine> Lines { get; set; }
    }
}
