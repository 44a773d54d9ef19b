/*
 * Asks for the lines of one SaleOrder since LastUpdated, answered by AppGetSaleOrderLinesResponse.
 * GetQuotesOnly is a plain bool, so it is false unless set.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetSaleOrderLines
    /// </summary>
    [DataContract]
    public class AppGetSaleOrderLines
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public bool GetQuotesOnly { get; set; }

        [DataMember]
        public SaleOrder SaleOrder { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
