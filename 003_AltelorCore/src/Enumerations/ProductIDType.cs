/*
 * Kinds of product identifier: supplier code, inner and outer barcodes, previous and alternate
 * IDs, and package reference, valued 0 to 5.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum ProductIDType
    {
        [Description("Suppliers Code")] SuppliersCode,
        [Description("Inner Barcode")] InnerBarcode,
        [Description("Outer Barcode")] OuterBarcode,
        [Description("Previous Product ID")] PreviousProductID,
        [Description("Alternate Product ID")] AlternateProductID,
        [Description("Package Reference")] PackageReference
    }
}
