/*
 * Loyalty points handling: Default (0), Disabled, Override or Multiply.
 */
namespace Altelor.Core.Enumerations
{
    public enum LoyaltyPointsMode
    {
        Default,
        Disabled,
        Override,
        Multiply
    }
}
