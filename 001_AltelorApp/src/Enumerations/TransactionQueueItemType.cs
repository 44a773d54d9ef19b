/*
 * Seven members; EndSaleShipmentPicking is 0, so an unset value reads as EndSaleShipmentPicking.
 */
namespace Altelor.App.Enumerations
{
    public enum TransactionQueueItemType
    {
        EndSaleShipmentPicking, EndStockTransferOutPicking, EndStockPutAway, SaveDeliveryLine, PostDelivery, FinaliseServiceCall, UpdateServiceActivity
    }
}
