/*
 * Two choices; All is 0, so an unset value reads as All.
 */
namespace Altelor.App.Enumerations
{
    public enum TransactionQueueFilter
    {
        All, Failed
    }
}
