/*
 * Describes a transaction type as an Oid, an optional BuiltInID Guid, a code, a description and an
 * IsDeleted flag. A null BuiltInID stays separate from every Guid value.
 */
using System;
using System.Runtime.Serialization;
using Altelor.Core.Interface;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
  [Serializable]
  [DataContract(Namespace = "http://altelor.example/PointOfSale/Models/TransactionType")]
  public class TransactionType : IKeyObject
  {
    [DataMember]
    public int Oid { get; set; }

    [DataMember]
    public Guid? BuiltInID { get; set; }

    [DataMember]
    public String Code { get; set; }

    [DataMember]
    public String Description { get; set; }

    [DataMember]
    public Boolean IsDeleted { get; set; }
  }
}
