/*
 * Price group: Sell (0, default) or Credit.
 */
namespace Altelor.Core.Enumerations
{
    public enum PriceGroup
    {
        Sell,
        Credit
    }
}
