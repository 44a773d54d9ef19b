/*
 * Put-away states 0 to 3; Picking here is 2, not 1 as it is in PickingStatus.
 */
namespace Altelor.Core.Portable.Enumerations
{
    // ReSharper disable InconsistentNaming
    public enum PutAwayStatus
    {
        None = 0,
        Ready = 1,
        Picking = 2,
        Picked = 3
    }
    // ReSharper restore InconsistentNaming
}
