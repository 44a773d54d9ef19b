/*
 * Exposes a machine's key and its customer, which is held as a card.
 */
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.Interface
{
    public interface IMachine
    {
        ICard Customer { get; }

        int Oid { get; }
    }
}
