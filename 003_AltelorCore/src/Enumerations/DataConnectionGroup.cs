/*
 * Flag bits stored in a short: 1, 2, 4 and 8 combine, so Tasks | Normal is 12. No member is 0.
 */
using System;

namespace Altelor.Core.Enumerations
{
    [Flags]
    public enum DataConnectionGroup : short
    {
        HighPriorityTransactionQueue = 1,
        RegularTransactionQueue = 2,
        Tasks = 4,
        Normal = 8
    }
}
