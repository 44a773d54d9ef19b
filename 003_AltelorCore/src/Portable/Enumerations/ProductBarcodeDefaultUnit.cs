/*
 * Chooses the unit a product barcode defaults to: sell, order, buy ship or each.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum ProductBarcodeDefaultUnit
    {
        DefaultSellUnit,
        DefaultOrderUnit,
        BuyShipUnit,
        EachUnit
    }
}
