/*
 * Analysis is 0, and the rest run from EmailBatchDefault = 2 to ListReport = 6, so no member has
 * the value 1.
 */
namespace Altelor.Core.Enumerations
{
    public enum AssetType
    {
        Analysis,
        EmailBatchDefault = 2,
        EmailDefault,
        FormReport,
        ImportExportDefinition,
        ListReport
    }
}
