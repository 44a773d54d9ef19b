/*
 * Channels a message travels by, valued 0 to 11. Email and phone list In before Out, but SmsOut
 * (10) comes before SmsIn (11), so in/out order cannot be assumed from neighbouring values.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum MessageType
    {
        [Description("Email (In)")] EmailIn,
        [Description("Email (Out)")] EmailOut,
        [Description("Phone Call (In)")] PhoneIn,
        [Description("Phone Call (Out)")] PhoneOut,
        [Description("FMAudit")] FmAudit,
        [Description("API")] Api,
        [Description("FTP")] Ftp,
        [Description("HTTP")] Http,
        [Description("HTTPS")] Https,
        [Description("App")] App,
        [Description("SMS Out")] SmsOut,
        [Description("SMS In")] SmsIn
    }
}
