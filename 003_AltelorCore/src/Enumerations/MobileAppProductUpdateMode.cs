/*
 * Product update modes for the mobile app; MobileDefault is 0, so also the enum default.
 */
namespace Altelor.Core.Enumerations
{
    public enum MobileAppProductUpdateMode
    {
        MobileDefault = 0,
        None = 1,
        NewOnly = 2
    }
}
