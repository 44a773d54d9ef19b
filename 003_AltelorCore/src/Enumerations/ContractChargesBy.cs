/*
 * Party a contract charges by: Buyer (0, default) or Seller.
 */
namespace Altelor.Core.Enumerations
{
    public enum ContractChargesBy
    {
        Buyer,
        Seller
    }
}
