/*
 * Outcome of matching a product record: NewProduct when nothing matched, otherwise an update named
 * after the field pair that matched. Values run by position from 0 to 11, so NewProduct is the
 * default.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum AuditType
    {
        [Description("New Product")] NewProduct,
        [Description("Update (EZ Code to Product ID Match)")] UpdateEzCodeToProductIdMatch,
        [Description("Update (Previous Code to Product ID Match)")] UpdatePreviousCodeToProductIdMatch,
        [Description("Update (Product ID to Product ID Match)")] UpdateProductIdToProductIdMatch,
        /// <summary>
        /// Here and below, names containing AlternateId have shorter descriptions. For example,
        /// UpdateBarcodeToAlternateIdInnerBarcodeMatch displays as Barcode to Inner Barcode.
        /// </summary>
        [Description("Update (Barcode to Inner Barcode Match)")] UpdateBarcodeToAlternateIdInnerBarcodeMatch,
        [Description("Update (Barcode to Outer Barcode Match)")] UpdateBarcodeToAlternateIdOuterBarcodeMatch,
        [Description("Update (Supplier Product ID to Supplier Product ID Match)")] UpdateSupplierProductIdToSupplierProductIdMatch,
        [Description("Update (OEM Code to Supplier Product ID Match)")] UpdateOemCodeToSupplierProductIdMatch,
        [Description("Update (Supplier Product ID to Alternate Supplier Product ID Match)")] UpdateSupplierProductIdToAlternateIdSupplierProductIdMatch,
        [Description("Update (OEM Code to Alternate Supplier Product ID Match)")] UpdateOemCodeToAlternateIdSupplierProductIdMatch,
        [Description("Update (EZ Code to Alternate Product ID Match)")] UpdateEzCodeToAlternateIdAlternateProductIdMatch,
        [Description("Update (Product ID to Alternate Product ID Match)")] UpdateProductIdToAlternateIdAlternateProductIdMatch
    }
}
