/*
 * String keys for system reference settings: shift auto-end, cash counts, contract price priority,
 * hiding point-of-sale buttons, loading catalogue screen XML, offline journals, order prompts and
 * negative-stock warnings. Each key is an upper-case, hyphen-separated string.
 */
namespace Altelor.Core.Constants
{
    /// <summary>
    /// The values are const, so they are copied into calling assemblies at compile time. A changed
    /// key reaches those callers only after they are rebuilt.
    /// </summary>
    public static class SystemReferenceCodes
    {
        public const string AutoEndShift = "AUTO-END-SHIFT";
        /// <summary>
        /// Pairs with AutoEndShift: its key is that key with an -AGE-THRESHOLD suffix.
        /// </summary>
        public const string AutoEndShiftAgeThreshold = "AUTO-END-SHIFT-AGE-THRESHOLD";
        public const string CashCountRequired = "CASH-COUNT-REQUIRED";
        public const string ContractPricePriority = "CONTRACT-PRICE-PRIORITY";
        /// <summary>
        /// The button keys from here to HideTransferButton all follow one HIDE-…-BUTTON pattern.
        /// </summary>
        public const string HideCustomerPaymentButton = "HIDE-CUSTOMER-PAYMENT-BUTTON";
        public const string HideGiftRegistryButton = "HIDE-GIFT-REGISTRY-BUTTON";
        public const string HideGiftVoucherButton = "HIDE-GIFT-VOUCHER-BUTTON";
        public const string HideLayByButton = "HIDE-LAY-BY-BUTTON";
        public const string HidePayInPayOutButton = "HIDE-PAY-IN-PAY-OUT-BUTTON";
        public const string HideProductLabelButton = "HIDE-PRODUCT-LABEL-BUTTON";
        public const string HidePurchaseOrderButton = "HIDE-PURCHASE-ORDER-BUTTON";
        public const string HideTransferButton = "HIDE-TRANSFER-BUTTON";
        public const string LoadCatalogueScreenXml = "LOAD-CATALOGUE-SCREEN-XML";
        public const string OfflineGeneralJounal = "OFFLINE-GENERAL-JOURNAL";
        public const string PromptToCompleteOrder = "PROMPT-TO-COMPLETE-ORDER";
        public const string ShiftCountableDays = "SHIFT-COUNTABLE-DAYS";
        public const string WarnBeforeSellingNegative = "WARN-BEFORE-SELLING-NEGATIVE";
    }
}
