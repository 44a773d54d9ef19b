/*
 * Customer is 0 and Default is 2, so an uninitialised value reads as Customer, not Default.
 */
namespace Altelor.Core.Enumerations
{
    public enum PriceLevelType
    {
        Customer,
        QtyBreak,
        Default
    }
}
