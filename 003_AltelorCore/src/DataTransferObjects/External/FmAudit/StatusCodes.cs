/*
 * Status values fixed at 0 to 2; Ok is 0 and therefore the default.
 */
namespace Altelor.Core.DataTransferObjects.External.FmAudit
{
    public enum StatusCodes
    {
        Ok = 0,
        InvalidXml = 1,
        OtherError = 2
    }
}
