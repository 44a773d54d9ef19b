/*
 * Single flag SentToOB fixed at 1, so the default 0 has no name.
 */
namespace Altelor.Core.Enumerations
{
    public enum ContractFlag1
    {
        SentToOB = 1,
    }
}
