/*
 * Send immediately in the background or with a prompt, or batch manually or automatically;
 * ImmediatelyBackground is the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum EmailMethod
    {
        ImmediatelyBackground,
        ImmediatelyPrompt,
        BatchManual,
        BatchAutomatic
    }
}
