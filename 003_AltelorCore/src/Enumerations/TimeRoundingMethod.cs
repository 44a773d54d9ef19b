/*
 * Rounding of time to whole units: next (0, default), previous, nearest, or none (3).
 */
namespace Altelor.Core.Enumerations
{
    public enum TimeRoundingMethod
    {
        NextWholeUnit,
        PreviousWholeUnit,
        NearestWholeUnit,
        NoRounding
    }
}
