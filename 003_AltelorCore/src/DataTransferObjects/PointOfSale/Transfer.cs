/*
 * Holds one transfer between FromSite and ToSite: reference number, outbound and inbound
 * transaction numbers, total Value, notes, operator, Shift, Status and a list of TransferLine
 * rows. Only [DataMember] properties are serialized, under the explicit contract namespace, so
 * renaming one of them or the namespace changes the wire format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Altelor.Core.Interface;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
  [Serializable]
  [DataContract(Namespace = "http://altelor.example/PointOfSale/Models/Transfer")]
  public class Transfer : IShiftObject, ICompositeKey
  {
    /// <summary>
    /// The constructor sets the three Oid fields to -1 and Status to Open. DataContractSerializer
    /// does not run constructors when it deserializes, so an incoming Transfer that lacks these
    /// members gets 0 and the enum's zero value instead.
    /// </summary>
    public Transfer()
    {
      ServerOid = -1;
      ClientRecordOid = -1;
      WorkstationOid = -1;
      Status = TransactionStatus.Open;
    }

    [DataMember]
    public Int32 ServerOid { get; set; }

    [DataMember]
    public Int32 WorkstationOid { get; set; }

    [DataMember]
    public Int32 ClientRecordOid { get; set; }

    [DataMember]
    public String ReferenceNumber { get; set; }

    [DataMember]
    public UInt32 TransferOutTransactionNumber { get; set; }

    [DataMember]
    public UInt32 TransferInTransactionNumber { get; set; }

    [DataMember]
    public DateTime Date { get; set; }

    [DataMember]
    public Site FromSite { get; set; }

    [DataMember]
    public Site ToSite { get; set; }

    [DataMember]
    public Boolean IsOut { get; set; }

    [DataMember]
    public Decimal Value { get; set; }

    [DataMember]
    public String Notes { get; set; }

    [DataMember]
    public Int32? OperatorOid { get; set; }

    [DataMember]
    public String OperatorName { get; set; }

    [DataMember]
    public Boolean IsDeleted { get; set; }

    [DataMember]
    public Shift Shift { get; set; }

    /// <summary>
    /// The constructor does not create Lines, so it stays null until it is assigned or
    /// deserialized.
    /// </summary>
    [DataMember]
    public List<TransferLine> Lines { get; set; }

    [DataMember]
    public TransactionStatus Status { get; set; }
  }
}
