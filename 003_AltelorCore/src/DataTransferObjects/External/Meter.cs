/*
 * One meter on a machine, holding whether a count is required, how it is counted, two counts as
 * decimals and a toner percentage. Every value is settable and unchecked, so no range is kept on
 * TonerPercentage or on either count.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Meter
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string MeterType { get; set; }

        [DataMember]
        public bool CountRequired { get; set; }

        [DataMember]
        public string CountMethod { get; set; }

        [DataMember]
        public decimal CountIncService { get; set; }

        [DataMember]
        public decimal CountExService { get; set; }

        [DataMember]
        public decimal TonerPercentage { get; set; }
    }
}
