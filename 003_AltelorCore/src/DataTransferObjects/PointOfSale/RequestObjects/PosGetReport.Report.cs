/*
 * Asks for a report by name; ReportName and ParameterString are free-form strings passed as given,
 * with no format enforced by this type.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    public partial class PosGetReport
    {
        [DataMember]
        public string ReportName { get; set; }

        [DataMember]
        public string ParameterString { get; set; }
   }
}
