/*
 * Key material read by SecurityFunctions: base64 of "<base64 IV>,<base64 256-bit key>". The
 * original value is not in the repository; this one was generated afresh.
 */
namespace Altelor.Core.Functions
{
    internal static class Keys
    {
        public const string cipher = "eFhzdXlWdmtVTE45Kzk0OXdoNWpsdz09LEEwdVRJdnpLTnpYNmNoMER3RlhkVVk3UFZiTllXSzhjZkplVEJGdm5aMkU9";
    }
}
