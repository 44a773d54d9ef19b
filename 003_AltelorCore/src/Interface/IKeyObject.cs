/*
 * Gives an object a settable integer key named Oid.
 */
namespace Altelor.Core.Interface
{
    public interface IKeyObject
    {
        int Oid { get; set; }
    }
}
