/*
 * Chooses whether costs are updated always, only when they increase, or never.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum CostUpdateMode
    {
        UpdateAllCosts,
        UpdateIncreasedCosts,
        DoNotUpdateCosts
    }
}
