/*
 * Time spans for sales-by-product figures, from Week (0) to Year (3).
 */
namespace Altelor.Core.Enumerations
{
    public enum SalesByProductCubeRange
    {
        Week,
        Month,
        ThreeMonths,
        Year
    }
}
