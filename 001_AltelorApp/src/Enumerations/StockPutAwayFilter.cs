/*
 * Four choices; AssignedToMe is 0, so an unset value reads as AssignedToMe.
 */
namespace Altelor.App.Enumerations
{
    public enum StockPutAwayFilter
    {
        AssignedToMe, Unassigned, Picked, All
    }
}
