/*
 * Purchase kinds; DropShipment is 0 and the default, RegularPurchase is 2.
 */
namespace Altelor.Core.Enumerations
{
    public enum PurchaseType
    {
        DropShipment,
        AllocatedPurchase,
        RegularPurchase
    }
}
