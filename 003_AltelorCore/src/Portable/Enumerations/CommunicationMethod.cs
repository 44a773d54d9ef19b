/*
 * Lists contact channels; the values are implicit, so Email is 0 and None is 7.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum CommunicationMethod
    {
        Email,
        Fax,
        Telephone,
        ServiceCall,
        Mail,
        Courier,
        Sms,
        None
    }
}
