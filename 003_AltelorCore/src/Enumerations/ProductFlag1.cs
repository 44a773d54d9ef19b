/*
 * Product flag enum whose only member has the value 1.
 */
namespace Altelor.Core.Enumerations
{
    public enum ProductFlag1
    {
        PricesSetToDefaultPriceBook = 1,
    }
}
