/*
 * Records one workstation log entry: Date, LogType and Text strings, the creating User, a
 * reference number and IsDeleted. It uses the same -1-initialised Oid fields as Transfer. Its
 * DataContract has no Namespace, so the contract namespace comes from the CLR namespace and
 * changes if the class moves.
 */
using System;
using System.Runtime.Serialization;
using Altelor.Core.Interface;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
  [Serializable]
  [DataContract]
  public class WorkstationLog : ICompositeKey
  {
    public WorkstationLog()
    {
      ServerOid = -1;
      ClientRecordOid = -1;
      WorkstationOid = -1;
    }

    [DataMember]
    public Int32 ServerOid { get; set; }

    [DataMember]
    public Int32 WorkstationOid { get; set; }

    [DataMember]
    public Int32 ClientRecordOid { get; set; }

    [DataMember]
    public DateTime Date { get; set; }

    [DataMember]
    public String LogType { get; set; }

    [DataMember]
    public String Text { get; set; }

    [DataMember]
    public User CreatedBy { get; set; }

    [DataMember]
    public Boolean IsDeleted { get; set; }

    [DataMember]
    public String ReferenceNumber { get; set; }
  }
}
