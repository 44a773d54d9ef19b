/*
 * The pricing part shared by contracts and their entries: a price type, a price level and a value.
 */
using Altelor.Core.Enumerations;

namespace Altelor.Core.Interface
{
    public interface IContractPrice
    {
        ContractPriceType ContractPriceType { get; }

        IPriceLevel PriceLevel { get; }

        decimal Value { get; }
    }
}
