/*
 * Where a product stands for the external integration: catalogue product (0), store product, or
 * DoesNotExist (2).
 */
namespace Altelor.Core.Enumerations
{
    public enum MitaRenProductStatus
    {
        CatalogueProduct,
        StoreProduct,
        DoesNotExist
    }
}
