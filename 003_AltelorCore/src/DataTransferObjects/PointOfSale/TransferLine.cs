/*
 * Describes one transfer line: product, expected and received quantities, reason, value and notes,
 * plus the same three Oid fields as Transfer. QuantityReceived is nullable, so "not set" stays
 * separate from a received quantity of 0.
 */
using System;
using System.Runtime.Serialization;
using Altelor.Core.Interface;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
  [Serializable]
  [DataContract(Namespace = "http://altelor.example/PointOfSale/Models/TransferLine")]
  public class TransferLine : ICompositeKey
  {
    /// <summary>
    /// The -1 starting values apply only to lines built with new. A deserialized line that lacks
    /// these members gets 0.
    /// </summary>
    public TransferLine()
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
    public Int32 LineNumber { get; set; }

    [DataMember]
    public Int32? ProductOid { get; set; }

    [DataMember]
    public String ProductName { get; set; }

    [DataMember]
    public Decimal QuantityExpected { get; set; }

    [DataMember]
    public Decimal? QuantityReceived { get; set; }

    [DataMember]
    public String Reason { get; set; }

    [DataMember]
    public Decimal Value { get; set; }

    [DataMember]
    public String Notes { get; set; }

    [DataMember]
    public Boolean IsDeleted { get; set; }
  }
}
