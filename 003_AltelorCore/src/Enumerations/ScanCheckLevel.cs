/*
 * Scan checking levels rising from None (0) through View and Warning to Required (3).
 */
namespace Altelor.Core.Enumerations
{
    public enum ScanCheckLevel
    {
        None,
        View,
        Warning,
        Required
    }
}
