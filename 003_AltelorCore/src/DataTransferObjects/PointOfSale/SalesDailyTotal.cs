/*
 * Carries a sales total with and without tax. Its contract name is the class name SalesDailyTotal,
 * not the file name.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/SalesTotal")]
    public class SalesDailyTotal
    {
        [DataMember]
        public decimal SalesTotalIncTax { get; set; }
        [DataMember]
        public decimal SalesTotalExTax { get; set; }
    }
}
