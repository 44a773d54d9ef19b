/*
 * Transaction states with explicit values that skip 2: Open 0, Posting 1, Posted 3, Failed 4 and
 * Cancelled 5, then InProgress 6 and Pending 7 for partly completed orders.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum TransactionStatus
    {
        // ReSharper disable InconsistentNaming
        Open = 0,
        Posting = 1,
        Posted = 3,
        Failed = 4,
        Cancelled = 5,
        InProgress = 6,	// indicates that the sale order has been started - however there may be still 
        // outstanding quantity to complete
        Pending = 7		// indicates that the sale order has been finalised but there is still outstanding
        // stock to be shipped
        // ReSharper restore InconsistentNaming
    }
}
