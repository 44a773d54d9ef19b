/*
 * Whether stock moves FromSite (0, default) or ToSite (1).
 */
namespace Altelor.Core.Enumerations
{
    public enum StockQuantityAdjustmentDirection
    {
        FromSite,
        ToSite
    }
}
