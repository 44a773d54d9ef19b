/*
 * Accounting packages at fixed values 0 to 2, each with a display Description attribute.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum AccountingPackage
    {
        [Description("Xero")]
        Xero = 0,
        [Description("Myob Cloud")]
        MyobOnline = 1,
        [Description("Myob Desktop")]
        MyobDesktop = 2
    }
}
