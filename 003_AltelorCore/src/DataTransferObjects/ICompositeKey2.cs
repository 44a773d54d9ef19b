/*
 * Extends IKey, so an implementer carries Oid together with ServerOid and WorkstationOid.
 */
namespace Altelor.Core.DataTransferObjects
{
    public interface ICompositeKey2 : IKey
    {
        int ServerOid { get; set; }
        int WorkstationOid { get; set; }
    }
}
