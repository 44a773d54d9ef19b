/*
 * Exposes a card's key, its optional numeric type and its price level.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.Interface
{
    public interface ICard
    {
        int? CardType { get; }

        int Oid { get; }

        IPriceLevel PriceLevel { get; }
    }
}
