/*
 * External integration operations, numbered 0 to 9 by position. Unknown is last, so an
 * uninitialised value reads as CatalogueUpdate, not Unknown.
 */
namespace Altelor.Core.DataTransferObjects.External.MitaRen
{
    public enum Operation
    {
        CatalogueUpdate,
        ContractUpdate,
        CustomerOrder,
        DealerOrder,
        DealerOrderAck,
        DeliveryNotification,
        ImageUpload,
        InvoiceUpload,
        PriceUpdate,
        Unknown
    }
}
