/*
 * Shift detail actions: Created (0), Modified, Finalised, Cancelled.
 */
namespace Altelor.Core.Enumerations
{
    public enum ShiftDetailAction
    {
        Created,
        Modified,
        Finalised,
        Cancelled
    }
}
