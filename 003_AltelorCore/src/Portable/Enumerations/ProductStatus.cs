/*
 * Product lifecycle states with explicit values, from Active at 0 to Archived at 4, including
 * Indent and Discontinued.
 */
using System;

namespace Altelor.Core.Portable.Enumerations
{
    public enum ProductStatus
    {
        // ReSharper disable InconsistentNaming
        Active = 0,
        Obsolete = 1,
        Indent = 2,
        Discontinued = 3,
        Archived = 4
        // ReSharper restore InconsistentNaming
    }
}
