/*
 * Attachment entry whose FileName is the last part of Location, such as report.pdf for
 * docs\report.pdf, or empty when Location is null or empty.
 */
using System.IO;

namespace Altelor.Core.Models
{
    public class TicketAttachment
    {
        public bool ReadyOnly { get; set; }

        public string Location { get; set; }

        public string FileName
        {
            get
            {
                var name = string.Empty;
                if (!string.IsNullOrEmpty(this.Location))
                    name = new FileInfo(this.Location).Name;
                return name;
            }
        }
    }
}
