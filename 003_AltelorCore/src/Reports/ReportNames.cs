/*
 * Holds standard report names as constants. Because of nameof, each value equals its own
 * identifier, so renaming a constant also changes the string it holds. Being const, each value is
 * fixed at compile time and copied into the code that uses it.
 */
namespace Altelor.Core.Reports
{
    public static class ReportNames
    {
        public const string CombinedZReadReport = nameof(CombinedZReadReport);
        public const string OutstandingSaleOrders = nameof(OutstandingSaleOrders);
        public const string SalesByDayDetailReport = nameof(SalesByDayDetailReport);
        public const string SalesByDayDetailWithTenderReport = nameof(SalesByDayDetailWithTenderReport);
        public const string SalesByDaySummaryReport = nameof(SalesByDaySummaryReport);
        public const string StockStatusReport = nameof(StockStatusReport);
        public const string TopSellersReport = nameof(TopSellersReport);
    }
}
