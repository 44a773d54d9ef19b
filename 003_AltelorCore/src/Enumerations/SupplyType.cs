/*
 * Supply states numbered explicitly from Ignore (3) to Priority (9). No member is 0, so an
 * uninitialised value is unnamed.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum SupplyType
    {
        [Description("Ignore")] Ignore = 3,
        [Description("Quarantined")] Quarantined = 4,
        [Description("Waiting")] Waiting = 5,
        [Description("Back Order")] BackOrder = 6,
        [Description("Allocated")] Allocated = 7,
        [Description("In Stock")] InStock = 8,
        [Description("Priority")] Priority = 9
    }
}
