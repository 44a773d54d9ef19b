/*
 * Data access modes by position, from Client (0) to InstantFeedback (3); Client is the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum DataAccessMode
    {
        Client,
        Server,
        DataView,
        InstantFeedback
    }
}
