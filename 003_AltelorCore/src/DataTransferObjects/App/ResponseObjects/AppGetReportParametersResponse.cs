/*
 * Returns the report parameters to the app as one serialisable list of ReportParameter items.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetReportParametersResponse
    {
        [DataMember]
        public List<ReportParameter> ReportParameters { get; set; }
    }
}
