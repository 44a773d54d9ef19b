/*
 * States of a sale shipment that the picking list shows: Open (0) and Backorder (1).
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum SaleShipmentStatus
    {
        Open = 0,
        Backorder = 1
    }
}
