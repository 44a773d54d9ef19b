/*
 * Kinds of product association, numbered 0 to 5 by position. The two add options are not adjacent:
 * AddFree is 0 and AddPaid is 4.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum AssociationType
    {
        [Description("Add (Free Product)")] AddFree,
        [Description("Replace")] Replace,
        [Description("Cross-Sell")] CrossSell,
        [Description("Related")] Related,
        [Description("Add (Paid Product)")] AddPaid,
        [Description("Up-Sell")] UpSell
    }
}
