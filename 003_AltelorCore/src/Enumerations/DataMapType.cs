/*
 * Data map targets numbered 0 to 5, each with a display Description; values differ from
 * AccountingPackage for matching names.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum DataMapType
    {
        [Description("MitaRen")]
        MitaRen = 0,
        [Description("WooCommerce")]
        WooCommerce = 1,
        [Description("Xero")]
        Xero = 2,
        [Description("Slyp")]
        Slyp = 3,
        [Description("Myob Online")]
        MyobOnline = 4,
        [Description("Myob Desktop")]
        MyobDesktop = 5
    }
}
