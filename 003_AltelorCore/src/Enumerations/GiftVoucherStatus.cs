/*
 * Gift voucher state; Activated is 0, so an uninitialised value reads as activated.
 */
namespace Altelor.Core.Enumerations
{
    public enum GiftVoucherStatus
    {
        Activated,
        Deactivated
    }
}
