/*
 * Import data levels numbered 1 to 5, each adding a field to the level below. No member is 0, so
 * default(ProductImportDataQuality) is an unnamed value.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum ProductImportDataQuality
    {
        [Description("1 EZ Code Only")] EzCodeOnly = 1,
        [Description("2 EZ Code and Name")] EzCodeAndName = 2,
        [Description("3 EZ Code, Name and Costs")] EzCodeNameAndCosts = 3,
        [Description("4 EZ Code, Name, Costs and Pricing")] EzCodeNameCostsAndPricing = 4,
        [Description("5 EZ Code, Name, Costs, Pricing and Categories")] EzCodeNameCostsPricingAndCategories = 5
    }
}
