/*
 * Kinds of payload passed between point-of-sale terminals, matching the lists PosSyncData sends:
 * web orders (0), stocktakes (1) and transfers in (2).
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum SyncPosDataType
    {
        WebOrders = 0,
        Stocktakes = 1,
        TransferIn = 2
    }
}
