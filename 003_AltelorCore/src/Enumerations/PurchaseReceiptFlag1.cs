/*
 * Each member is a distinct bit, so values can be combined with bitwise OR.
 */
namespace Altelor.Core.Enumerations
{
    public enum PurchaseReceiptFlag1
    {
        XChangeIT_integration        = 0b_0000_0001,
        XChangeIT_RTD3_generated     = 0b_0000_0010,
        XChangeIT_RTF3_sourced       = 0b_0000_0100,
    }
}
