/*
 * Asks for form reports by header and LastUpdated. AppDownloadFormReport, by contrast, sends one
 * FormReport object instead.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetFormReports
    /// </summary>
    [DataContract]
    public class AppGetFormReports
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
