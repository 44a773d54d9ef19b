/*
 * Consignment providers by fixed number; None is 0, the enum default.
 */
namespace Altelor.Core.Enumerations
{
    public enum ConsignmentProvider
    {
        None = 0,
        Smartfreight = 1,
        Starshipit = 2,
        Cario = 3
    }
}
