/*
 * Declares the single integer Oid property that keyed transfer objects expose.
 */
namespace Altelor.Core.DataTransferObjects
{
    public interface IKey
    {
        int Oid { get; set; }
    }
}
