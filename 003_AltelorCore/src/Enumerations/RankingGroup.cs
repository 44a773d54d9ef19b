/*
 * Ranking groups A (0), B (1) and C (2).
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum RankingGroup
    {
        [Description("A")] A,
        [Description("B")] B,
        [Description("C")] C
    }
}
