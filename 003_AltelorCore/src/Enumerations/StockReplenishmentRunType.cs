/*
 * Scope of a replenishment run: Location (0, default) or Site (1).
 */
namespace Altelor.Core.Enumerations
{
    public enum StockReplenishmentRunType
    {
        Location,
        Site
    }
}
