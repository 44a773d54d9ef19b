/*
 * Kinds of data a point-of-sale refresh can carry. QuantityOnHand pairs with
 * PosRefreshQuantityOnHand.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum RefreshPosDataType
    {
        QuantityOnHand = 0
    }
}
