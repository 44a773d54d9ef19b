/*
 * Return kind: Normal (0, default) or Warranty (1).
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum ReturnType
    {
        [Description("Normal")] Normal,
        [Description("Warranty")] Warranty
    }
}
