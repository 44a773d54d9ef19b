/*
 * Card account types; Unknown is 0, the value of an unset field.
 */
namespace Altelor.Core.Enumerations
{
    public enum CardAccountType
    {
        Unknown = 0,
        EwayGlobalPay = 1
    }
}
