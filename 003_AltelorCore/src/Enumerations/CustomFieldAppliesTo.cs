/*
 * Record kinds that can carry custom fields; Card is 0 and the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum CustomFieldAppliesTo
    {
        Card,
        Product,
        Machine
    }
}
