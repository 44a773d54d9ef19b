/*
 * Product line kinds from Standard (0, default) to SubTotal (14). They cover comments, vouchers,
 * labour, hire, charges, levies and cancellation lines.
 */
namespace Altelor.Core.Enumerations
{
    public enum ProductType
    {
        Standard,
        Comment,
        GiftVoucher,
        Labour,
        TravelTime,
        OrderCancellation,
        LayByCancellation,
        PreorderCharge,
        ForHire,
        HireCharge,
        FreightCharge,
        FuelLevy,
        Surcharge,
        MeterChargeComment,
        SubTotal
    }
}
