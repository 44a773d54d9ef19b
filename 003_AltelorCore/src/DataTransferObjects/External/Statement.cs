/*
 * A customer's statement: name, currency, aged balance buckets and open items, with every member
 * required.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    /// <summary>
    /// Order values 0 to 9 pin the wire sequence to declaration order; without them, members would
    /// be written alphabetically, putting CurrencyCode before CustomerName. Because every member is
    /// required, a statement missing any bucket or the OpenItems element fails to deserialize.
    /// </summary>
    [DataContract]
    public class Statement
    {
        #region Properties

        [DataMember(IsRequired=true, Order=0)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true, Order = 1)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = true, Order = 2)]
        public decimal CustomerBalanceTotal { get; set; }

        [DataMember(IsRequired = true, Order = 3)]
        public decimal CustomerBalanceCurrent { get; set; }

        [DataMember(IsRequired = true, Order = 4)]
        public decimal CustomerBalance30Days { get; set; }

        [DataMember(IsRequired = true, Order = 5)]
        public decimal CustomerBalance60Days { get; set; }

        [DataMember(IsRequired = true, Order = 6)]
        public decimal CustomerBalance90Days { get; set; }

        [DataMember(IsRequired = true, Order = 7)]
        public decimal CustomerBalance120Days { get; set; }

        [DataMember(IsRequired = true, Order = 8)]
        public decimal CustomerBalanceForward { get; set; }

        [DataMember(IsRequired = true, Order = 9)]
        public List<OpenItem> OpenItems { get; set; }

        #endregion
    }
}
