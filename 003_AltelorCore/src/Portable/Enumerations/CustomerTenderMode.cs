/*
 * Two tender modes for a customer: Enforce is 0 and Default is 1.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum CustomerTenderMode
    {
        // ReSharper disable InconsistentNaming
        Enforce = 0,
        Default = 1
        // ReSharper restore InconsistentNaming
    }
}
