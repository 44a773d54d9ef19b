/*
 * Direction of a pay-in or pay-out: In (0) or Out (1).
 */
namespace Altelor.Core.Enumerations
{
    public enum PayinPayoutDirection
    {
        In,
        Out
    }
}
