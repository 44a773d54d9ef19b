/*
 * Ending a sale can finalise the shipment with or without invoicing, or leave it open.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum EndSaleShipmentPickingOption
    {
        FinaliseShipmentAndInvoice,
        FinaliseShipmentOnly,
        LeaveShipmentOpen
    }
}
