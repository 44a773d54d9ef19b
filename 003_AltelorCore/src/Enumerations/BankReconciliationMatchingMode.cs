/*
 * Reference rule for bank reconciliation: always required (0), ignored only when the own reference
 * is empty (1), or always ignored (2).
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum BankReconciliationMatchingMode
    {
        [Description("Require Reference Match")] RequireReferenceMatch,
        [Description("Ignore Reference (When Altelor Reference Empty)")] IgnoreReferenceWhenAltelorReferenceEmpty,
        [Description("Ignore Reference (Always)")] IgnoreReferenceAlways
    }
}
