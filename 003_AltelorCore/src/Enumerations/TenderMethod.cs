/*
 * Tender kinds with partly explicit numbers: Card to ManualCheque take 0 to 3, then Customer 5,
 * GiftVoucher 8, PrintedCheque 14, OldGiftVoucher 15, Internet 16 and LayByOrderRounding 18. A
 * member added without a value takes the next number, so one placed after Customer would be 6.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum TenderMethod
    {
        [Description("Card")] Card,
        [Description("Cash")] Cash,
        [Description("Manual Card")] ManualCard,
        [Description("Manual Cheque")] ManualCheque,
        [Description("Customer")] Customer = 5,
        [Description("Gift Voucher")] GiftVoucher = 8,
        [Description("Printed Cheque")] PrintedCheque = 14,
        [Description("Old Gift Voucher")] OldGiftVoucher = 15,
        [Description("Internet")] Internet = 16,
        [Description("Lay-By/Order Rounding")] LayByOrderRounding = 18
    }
}
