/*
 * Payment file formats; None (0) has no Description, while the other two do.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum PaymentFileType
    {
        None,
        [Description("ABA")] Aba,
        [Description("BPay")] Bpay
    }
}
