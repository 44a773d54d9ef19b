/*
 * Dashboard kinds; None is 0, so an uninitialised value means no dashboard.
 */
namespace Altelor.Core.Enumerations
{
    public enum DashboardType
    {
        None,
        Management,
        Sales,
        Service,
        Warehouse,
        Purchasing,
        Accounts
    }
}
