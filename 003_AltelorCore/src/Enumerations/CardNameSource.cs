/*
 * Sources of a card name; Web carries no Description attribute, unlike IntegratedEftpos.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum CardNameSource
    {
        [Description("Integrated EFTPOS")] IntegratedEftpos,
        Web
    }
}
