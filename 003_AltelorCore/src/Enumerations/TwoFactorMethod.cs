/*
 * Lists the second sign-in step choices; only Sms carries a Description text.
 */
namespace Altelor.Core.Enumerations
{
    public enum TwoFactorMethod
    {
        None,
        [System.ComponentModel.Description("SMS")]
        Sms,
        Email
    }
}
