/*
 * Meter pricing kinds, from Count (0) to RollingMinimum (5); Count is the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum MeterPriceType
    {
        Count,
        Minimum,
        InitialCharge,
        MinimumTotalCount,
        Maximum,
        RollingMinimum
    }
}
