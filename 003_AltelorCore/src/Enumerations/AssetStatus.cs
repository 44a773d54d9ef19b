/*
 * Asset states by position; Active is 0, so an uninitialised value reads as Active.
 */
namespace Altelor.Core.Enumerations
{
    public enum AssetStatus
    {
        Active,
        Featured,
        Deleted
    }
}
