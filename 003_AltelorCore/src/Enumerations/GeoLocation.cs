/*
 * Two geolocation modes at fixed values 0 and 1, the first being the enum default.
 */
namespace Altelor.Core.Enumerations
{
    public enum GeoLocation
    {
        BingMode = 0,
        GoogleMode = 1
    }
}
