/*
 * Reasons for a stock quantity adjustment, 24 in all, valued 0 to 23 by position.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum StockQuantityAdjustmentReason
    {
        /// <summary>
        /// DamagedGoods is 0 and the default. Its description adds (In Store) to set it apart from
        /// DamagedGoodsWarehouseTransfers (17) and DamagedGoodsShipping (23), so the three damage
        /// reasons are not adjacent.
        /// </summary>
        [Description("Damaged Goods (In Store)")] DamagedGoods,
        [Description("Internal Use")] InternalUse,
        [Description("Short Stock")] ShortStock,
        [Description("Obsolete")] Obsolete,
        [Description("Automatic Adjustment")] AutomaticAdjustment,
        [Description("Over Supplied Transfer")] OverSuppliedTransfer,
        [Description("Depleted Supplies")] DepletedSupplies,
        [Description("Donation")] Donation,
        /// <summary>
        /// Unknown is 8, not 0, so an uninitialised reason reads as DamagedGoods rather than
        /// Unknown.
        /// </summary>
        [Description("Unknown")] Unknown,
        [Description("Packaging")] Packaging,
        [Description("Location Transfer")] LocationTransfer,
        [Description("Promotional")] Promotional,
        [Description("Stolen")] Stolen,
        [Description("Cycle Count")] CycleCount,
        [Description("Under Supplied Transfer")] UnderSuppliedTransfer,
        /// <summary>
        /// Transfer reasons are spread out too: OverSuppliedTransfer 5, LocationTransfer 10,
        /// UnderSuppliedTransfer 14 and TransferAdjustments 15. New reasons belong at the end so
        /// these numbers stay fixed.
        /// </summary>
        [Description("Transfer Adjustments")] TransferAdjustments,
        [Description("Stocktake Variances")] StocktakeVariances,
        [Description("Damaged Goods (Warehouse Transfers)")] DamagedGoodsWarehouseTransfers,
        [Description("Keying Error")] KeyingError,
        [Description("Out of Date/Expired")] OutOfDateExpired,
        [Description("Purchase Receipt Corrections")] PurchaseReceiptCorrections,
        [Description("Customer Return")] CustomerReturn,
        [Description("Extra Stock")] ExtraStock,
        [Description("Damaged Goods (Shipping)")] DamagedGoodsShipping
    }
}
