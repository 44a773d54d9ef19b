/*
 * Two account states, Active at the default 0 and OnHold at 1.
 */
namespace Altelor.Core.Enumerations
{
    public enum EzidebitAccountStatus
    {
        Active = 0,
        OnHold = 1
    }
}
