/*
 * Identifiers cannot start with a digit, hence the leading underscore; each value is one below its
 * digit.
 */
namespace Altelor.Core.Portable.Enumerations
{
    // ReSharper disable InconsistentNaming
    public enum PriorityType
    {
        _1Low = 0,
        _2Medium = 1,
        _3High = 2,
        _4Urgent = 3,
        _5Critical = 4
    }
    // ReSharper restore InconsistentNaming
}
