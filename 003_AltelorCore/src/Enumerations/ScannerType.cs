/*
 * Four supported scanner types; the first (0) is the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum ScannerType
    {
        Honeywell,
        Cino,
        Opticon,
        Socket
    }
}
