/*
 * A till's snapshot of its own record counts and totals for a given Date, sent with its request
 * header for an integrity check. Orders, gift registries, lay-bys, vouchers, transfers, purchases
 * and products each get an int count and, for most, one or more decimal totals, so cent amounts
 * and fractional quantities pass without rounding.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosReportIntegrityData
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        /// <summary>
        /// The date the figures belong to; as a non-nullable DateTime it reads DateTime.MinValue if
        /// never assigned.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public int CurrentCustomersCount { get; set; }

        [DataMember]
        public int OutstandingOrdersCount { get; set; }

        /// <summary>
        /// Balance and Value are separate decimal members for orders, lay-bys and vouchers, and
        /// nothing in the type ties one to the other.
        /// </summary>
        [DataMember]
        public decimal OutstandingOrdersBalance { get; set; }

        [DataMember]
        public decimal OutstandingOrdersValue { get; set; }

        [DataMember]
        public int OutstandingGiftRegistriesCount { get; set; }

        [DataMember]
        public decimal OutstandingGiftRegistriesValue { get; set; }

        /// <summary>
        /// Quantity sums are decimal, not int, so part quantities add up exactly; for example, 2.5
        /// required and 1.5 supplied are sent as 2.5 and 1.5.
        /// </summary>
        [DataMember]
        public decimal OutstandingGiftRegistriesSumQuantityRequired { get; set; }

        [DataMember]
        public decimal OutstandingGiftRegistriesSumQuantitySupplied { get; set; }

        [DataMember]
        public int OustandingLayBysCount { get; set; }

        [DataMember]
        public decimal OustandingLayBysBalance { get; set; }

        [DataMember]
        public decimal OustandingLayBysValue { get; set; }

        /// <summary>
        /// Overdue lay-bys get their own count, balance and value, kept apart from the outstanding
        /// lay-by figures above.
        /// </summary>
        [DataMember]
        public int OverdueLayBysCount { get; set; }

        [DataMember]
        public decimal OverdueLayBysBalance { get; set; }

        [DataMember]
        public decimal OverdueLayBysValue { get; set; }

        [DataMember]
        public int GiftVoucherCount { get; set; }

        [DataMember]
        public decimal GiftVoucherBalance { get; set; }

        [DataMember]
        public decimal GiftVoucherValue { get; set; }

        [DataMember]
        public int OutstandingTransfersCount { get; set; }

        [DataMember]
        public decimal OutstandingTransfersValue { get; set; }

        [DataMember]
        public int UpcomingTransfersCount { get; set; }

        [DataMember]
        public decimal UpcomingTransfersValue { get; set; }

        [DataMember]
        public int OutstandingPurchasesCount { get; set; }

        [DataMember]
        public decimal OutstandingPurchasesValue { get; set; }

        [DataMember]
        public int ProductCount { get; set; }

        [DataMember]
        public decimal ProductSumQuantityOnHand { get; set; }

        /// <summary>
        /// Stock adjustments and stocktakes are reported as counts only, with no value total.
        /// </summary>
        [DataMember]
        public int OutstandingStockAdjustmentsCount { get; set; }

        [DataMember]
        public int ExistingStocktakesCount { get; set; }
    }
}
