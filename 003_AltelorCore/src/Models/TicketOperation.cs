/*
 * Gives support ticket departments and priorities fixed numbers; departments skip 2, and
 * priorities run from 1 to 4.
 */
namespace Altelor.Core.Models
{
    public enum TicketDeparment
    {
        General = 1,
        Altelor = 3,
        Infrastructure = 4
    }

    public enum TicketPriority
    {
        // ReSharper disable once InconsistentNaming
        Low = 1,
        Medium = 2,
        High = 3,
        Urgent = 4
    }
}
