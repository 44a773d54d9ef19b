/*
 * Six-letter codes that tag each kind of transaction: cash-book movements, customer and supplier
 * accounts, sales, lay-bys, meter billing, service orders, stock movements and tax batches. The
 * first three letters group a code, as with CBK, SAL, SRV and STK. No two constants share a value.
 */
namespace Altelor.Core.Constants
{
    /// <summary>
    /// Grouping follows the code prefix, not the constant name. CustomerCreditRequest is SALCCR, in
    /// the SAL group. SupplierCreditDispatch and SupplierCreditRequest are STKDIS and STKCRD, in
    /// the STK group. Because these are const strings, changing one means rebuilding every caller
    /// that uses it.
    /// </summary>
    public static class TransactionTypeCodes
    {
        public const string AutoStockQuantityAdjustment = "STKAUT";
        public const string BankDeposit = "CBKDEP";
        /// <summary>
        /// Deposit and payment each have their own cash-count variance code: CBKVRP sits beside
        /// CBKDEP and CBKVRN beside CBKPAY.
        /// </summary>
        public const string BankDepositCashCountVariance = "CBKVRP";
        public const string BankPayment = "CBKPAY";
        public const string BankPaymentCashCountVariance = "CBKVRN";
        public const string BankTransfer = "CBKTRN";
        public const string CashCount = "CSHCNT";
        public const string CustomerCreditRequest = "SALCCR";
        public const string CustomerCredit = "CUSCRE";
        public const string CustomerDebit = "CUSDEB";
        public const string CustomerOrderInvoice = "SALOIN";
        public const string CustomerPayment = "CUSPAY";
        public const string CustomerServiceAgreement = "SRVCUS";
        public const string CustomerServiceOrderInvoice = "SRVOIN";
        public const string GstBatch = "GSTBAT";
        /// <summary>
        /// Lay-by codes split across two groups. The lay-by itself, its invoice, its shipment and
        /// its cancellations are SAL codes. Its payment, refund and rounding entries are CBK codes.
        /// </summary>
        public const string LayBy = "SALLAY";
        public const string LayByCancellationInvoice = "SALLCI";
        public const string LayByCancellationShipment = "SALLCS";
        public const string LayByInvoice = "SALLBI";
        public const string LayByPayment = "CBKLBP";
        public const string LayByRefundLayByPayment = "CBKLBR";
        public const string LayByRoundingPayment = "CBKLRD";
        public const string LayByShipment = "SALLBS";
        /// <summary>
        /// Meter billing uses SALMCI, SALMCS and SALCNT, all in the SAL group rather than SRV.
        /// </summary>
        public const string MeterChargeInvoice = "SALMCI";
        public const string MeterChargeShipment = "SALMCS";
        public const string MeterCountShipment = "SALCNT";
        public const string OrderCancellationInvoice = "SALOCI";
        public const string OrderCancellationShipment = "SALOCS";
        public const string OrderRefundOrderPayment = "CBKORR";
        public const string OrderRoundingPayment = "CBKORD";
        public const string PurchaseCredit = "PURCRD";
        public const string SaleCreditInvoice = "SALCRD";
        public const string SaleDelivery = "SALDLY";
        public const string SaleHire = "SALHIR";
        public const string SaleInvoice = "SALINV";
        public const string SaleOrder = "SALORD";
        public const string SaleOrderPayment = "CBKORP";
        public const string SaleOrderQuote = "SALQUO";
        public const string SaleOrderStanding = "SALSTD";
        public const string SaleShipment = "SALSHP";
        public const string SaleShipmentSaleReturn = "SALRET";
        public const string ServiceOrder = "SRVORD";
        public const string ServiceOrderActivity = "SRVACT";
        public const string ServiceOrderCall = "SRVCAL";
        public const string ServiceOrderInvoice = "SRVINV";
        public const string ServiceOrderQuote = "SRVQUO";
        public const string ServiceOrderReturn = "SRVRET";
        public const string ServiceOrderShipment = "SRVSHP";
        public const string ServiceOrderTemplate = "SRVTMP";
        public const string ServiceOrderWarranty = "SRVWAR";
        public const string StockLocationTransfer = "STKLOC";
        public const string SupplierCreditDispatch = "STKDIS";
        public const string SupplierCreditRequest = "STKCRD";
        public const string SupplierPayment = "SUPPAY";
        public const string SupplierServiceAgreement = "SRVSUP";
        public const string WebOrder = "SALWEB";
        public const string WebSaleShipment = "SALWSH";
        public const string WebTaxInvoice = "SALWIN";
    }
}
