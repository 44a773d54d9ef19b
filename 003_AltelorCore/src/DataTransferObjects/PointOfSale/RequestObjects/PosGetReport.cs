/*
 * Names a report by an Identifier string and an Int32 ReportNumber. ReportNumber is 0 when the
 * sender omits it.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public partial class PosGetReport
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public string Identifier { get; set; }

    [DataMember]
    public Int32 ReportNumber { get; set; }
  }
}
