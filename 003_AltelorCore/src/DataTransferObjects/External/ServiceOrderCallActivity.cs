/*
 * One activity in a service call: type, optional start, end and date, technician and the parts it
 * used; every time is nullable.
 */
using System;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class ServiceOrderCallActivity
    {
        public string Type { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public DateTime? Date { get; set; }

        public string Technician { get; set; }

        public IList<ServiceOrderCallActivityPart> Parts { get; set; }
    }
}
