/*
 * Support request form data whose constructor presets the department, Low priority, and attaching
 * both a screenshot and the error log.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Altelor.Core.Models
{
    public class SupportTicket
    {
        public SupportTicket()
        {
            this.AttachScreenshot = true;
            this.AttachErrorLog = true;
            this.Deparment = TicketDeparment.Altelor;
            this.Priority = TicketPriority.Low;
        }

        public TicketDeparment Deparment { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public TicketPriority Priority { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }

        public bool AttachErrorLog { get; set; }
        public bool AttachScreenshot { get; set; }
        /// <summary>
        /// Browsable(false) hides these from property grids; the list properties are created once
        /// and have no setter, so callers add paths to them rather than replacing them.
        /// </summary>
        [Browsable(false)] public string ScreenShotPath { get; set; }

        [Browsable(false)] public IList<string> LogFilePaths { get; } = new List<string>();
        public IList<string> Attachments { get; } = new List<string>();
    }
}
