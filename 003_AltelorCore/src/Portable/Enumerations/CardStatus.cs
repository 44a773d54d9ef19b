/*
 * Card account states with explicit values, from Active at 0 to Archived at 3.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum CardStatus
    {
        // ReSharper disable InconsistentNaming
        Active = 0,
        OnStop = 1,
        AccountClosed = 2,
        Archived = 3
        // ReSharper restore InconsistentNaming
    }
}
