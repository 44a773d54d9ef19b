/*
 * Asks for prices to be calculated and carries both a Sale and a Purchase member, either of which
 * may be left null.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class CalculatePrices
    {
        [DataMember]
        public Sale Sale { get; set; }
        [DataMember]
        public Purchase Purchase { get; set; }
    }
}
