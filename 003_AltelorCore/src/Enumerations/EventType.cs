/*
 * Kinds of customer event, by position from Engagement (0) to HouseWarming (5); each description
 * is the name with spaces.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum EventType
    {
        [Description("Engagement")] Engagement,
        [Description("Birthday")] Birthday,
        [Description("Wedding")] Wedding,
        [Description("Kitchen Tea")] KitchenTea,
        [Description("Anniversary")] Anniversary,
        [Description("House Warming")] HouseWarming
    }
}
