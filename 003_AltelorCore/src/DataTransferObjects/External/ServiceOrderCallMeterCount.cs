/*
 * A meter reading on a service call: meter name, note, and nullable old and new counts.
 */
using System;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class ServiceOrderCallMeterCount
    {
        public string MeterName { get; set; }

        public string Note { get; set; }

        public decimal? OldCount { get; set; }

        public decimal? NewCount { get; set; }
    }
}
