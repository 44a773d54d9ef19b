/*
 * Three invoicing modes with implicit values 0 to 2; the trailing comma adds nothing.
 */
namespace Altelor.Core.Portable.Enumerations
{
    // ReSharper disable InconsistentNaming
    public enum InvoiceMode
    {
        ManualInvoicing,
        BatchInvoicing,
        InvoicePerOrder,
    }
    // ReSharper restore InconsistentNaming
}
