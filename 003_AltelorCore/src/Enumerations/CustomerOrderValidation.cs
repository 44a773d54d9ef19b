/*
 * By their descriptions, the options run from strictest to loosest. They start with a unique
 * customer order required (0), then required and suggested, each with or without a duplicate
 * warning, and end with none required (5). An uninitialised value is therefore
 * UniqueCustomerOrderRequired.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum CustomerOrderValidation
    {
        [Description("Unique Customer Order Required")] UniqueCustomerOrderRequired,
        [Description("Customer Order Required (warn on duplicate)")] CustomerOrderRequiredWarnOnDuplicate,
        [Description("Customer Order Required")] CustomerOrderRequired,
        [Description("Customer Order Suggested (warn on duplicate)")] CustomerOrderSuggestedWarnOnDuplicate,
        [Description("Customer Order Suggested")] CustomerOrderSuggested,
        [Description("No Customer Order Required")] NoCustomerOrderRequired
    }
}
