/*
 * Search field choices; Default comes first and so equals zero.
 */
namespace Altelor.Core.Enumerations
{
    public enum SearchOptions
    {
        Default,
        Name,
        Email,
        Phone,
        Suburb
    }
}
