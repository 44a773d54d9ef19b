/*
 * Exposes a tax code's key and its decimal value.
 */
namespace Altelor.Core.Interface
{
    public interface ITaxCode
    {
        int Oid { get; }

        decimal Value { get; }
    }
}
