/*
 * Carries a report as a raw byte array that is passed through uninterpreted.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetReportResponse
  {
    [DataMember]
    public byte[] ReportData { get; set; }
  }
}
