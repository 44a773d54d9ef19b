/*
 * Asks for report parameters with the header and LastUpdated. AppGetReportParametersResponse
 * answers with a list of ReportParameter items.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetReportParameters
    /// </summary>
    [DataContract]
    public class AppGetReportParameters
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
