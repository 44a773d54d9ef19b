/*
 * Meter usage kinds: Minimum (0, default), Counted, Variance, ServiceCharge.
 */
namespace Altelor.Core.Enumerations
{
    public enum MeterUsageType
    {
        Minimum,
        Counted,
        Variance,
        ServiceCharge
    }
}
