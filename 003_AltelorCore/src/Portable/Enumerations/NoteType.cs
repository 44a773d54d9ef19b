/*
 * Lists the record kinds a note belongs to, from sale orders through stock, banking, contracts,
 * service and cases. Each has an explicit number from 0 to 39 with no gaps. Related kinds are not
 * always next to each other: StockTransferOut is 16 but StockTransferIn is 29, so a range of
 * values does not mark a group of subjects.
 */
namespace Altelor.Core.Portable.Enumerations
{
    // ReSharper disable InconsistentNaming
    public enum NoteType
    {
        SaleOrder = 0,
        SaleShipment = 1,
        SaleInvoice = 2,
        CustomerPayment = 3,
        CustomerCredit = 4,
        CustomerDebit = 5,
        PurchaseOrder = 6,
        PurchaseReceipt = 7,
        PurchaseInvoice = 8,
        SupplierPayment = 9,
        SupplierCredit = 10,
        SupplierDebit = 11,
        BankDeposit = 12,
        BankPayment = 13,
        GiftRegistry = 14,
        StockQuantityAdjustment = 15,
        StockTransferOut = 16,
        Stocktake = 17,
        GiftVoucher = 18,
        ProductLabel = 19,
        Card = 20,
        Product = 21,
        PaymentRun = 22,
        Contract = 23,
        LayBy = 24,
        LayByPayment = 25,
        BankTransfer = 26,
        Account = 27,
        InterfaceRule = 28,
        StockTransferIn = 29,
        SystemReference = 30,
        OrderPayment = 31,
        ServiceOrder = 32,
        ServiceOrderTemplate = 33,
        SerialNumber = 34,
        Case = 35,
        OpenItem = 36,
        Machine = 37,
        SupplierPaymentReconciliation = 38,
        SaleRun = 39
    }
    // ReSharper restore InconsistentNaming
}
