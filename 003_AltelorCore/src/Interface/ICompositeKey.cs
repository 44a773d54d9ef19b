/*
 * Holds a record's client, server and workstation keys, all of them settable.
 */
namespace Altelor.Core.Interface
{
    public interface ICompositeKey
    {
        int ClientRecordOid { get; set; }

        int ServerOid { get; set; }

        int WorkstationOid { get; set; }
    }
}
