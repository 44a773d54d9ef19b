/*
 * Machine record states with explicit values, from Active at 0 through Template at 6, including
 * hire and replacement.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum MachineStatus
    {
        // ReSharper disable InconsistentNaming
        Active = 0,
        Cancelled = 1,
        Archived = 2,
        Manual = 3,
        Hire = 4,
        Replacement = 5,
        Template = 6
        // ReSharper restore InconsistentNaming
    }
}
