/*
 * Returns sale order lines to the app as one list, in reply to AppGetSaleOrderLines.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetSaleOrderLinesResponse
    {
        [DataMember]
        public List<SaleOrderLine> SaleOrderLines { get; set; }
    }
}
