/*
 * Targets a product import can write to; Product is 0 and the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum ProductImportDestination
    {
        Product,
        PriceBook,
        Catalogue,
        Contract
    }
}
