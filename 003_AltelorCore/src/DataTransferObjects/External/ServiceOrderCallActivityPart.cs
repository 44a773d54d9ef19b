/*
 * A part recorded on a call activity: product, serial number, note, and nullable decimal
 * quantities used and back-ordered.
 */
using System;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class ServiceOrderCallActivityPart
    {
        public string ProductID { get; set; }

        public string SerialNumber { get; set; }

        public string Note { get; set; }

        public decimal? UnitQuantityUsed { get; set; }

        public decimal? UnitQuantityBackOrdered { get; set; }
    }
}
