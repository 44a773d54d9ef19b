/*
 * Channel a transaction came in by: Phone (0, default), Meter, Web or Email.
 */
namespace Altelor.Core.Enumerations
{
    public enum TransactionCreatedVia
    {
        Phone,
        Meter,
        Web,
        Email
    }
}
