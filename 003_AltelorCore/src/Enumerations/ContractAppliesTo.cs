/*
 * Transaction kinds a contract can apply to; SaleOrder is 0 and the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum ContractAppliesTo
    {
        SaleOrder,
        SaleShipment,
        ServiceOrder,
        ServiceWarranty
    }
}
