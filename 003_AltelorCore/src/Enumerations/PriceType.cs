/*
 * How a price was set: System (0, default), ManualPrice, Fifo or ManualValue.
 */
namespace Altelor.Core.Enumerations
{
    public enum PriceType
    {
        System,
        ManualPrice,
        Fifo,
        ManualValue
    }
}
