/*
 * Picking progress states with explicit values: None 0, Picking 1, Picked 2, Posted 3.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum PickingStatus
    {
        // ReSharper disable InconsistentNaming
        None = 0,
        Picking = 1,
        Picked = 2,
        Posted = 3
        // ReSharper restore InconsistentNaming
    }
}
