/*
 * Declares PartUsageMetertype with a single member, None (0).
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum PartUsageMetertype
    {
        [Description("None")] None
    }
}
