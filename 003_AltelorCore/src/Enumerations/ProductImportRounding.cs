/*
 * Rounding choices for product import; None at 0 is the enum default.
 */
namespace Altelor.Core.Enumerations
{
    public enum ProductImportRounding
    {
        None = 0,
        Dollar = 1,
        Ten = 2,
        Five = 3
    }
}
