/*
 * A stocktake is either Counting (0) or Submitted (1).
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum StocktakeStatus
    {
        Counting = 0,
        Submitted = 1
    }
}
