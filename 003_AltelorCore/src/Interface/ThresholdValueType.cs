/*
 * Chooses whether a contract's thresholds are measured including or excluding tax.
 */
using System.ComponentModel;

namespace Altelor.Core.Interface
{
    public enum ThresholdValueType
    {
        [Description("Inc Tax")]
        IncTax,
        [Description("Ex Tax")]
        ExTax
    }
}
