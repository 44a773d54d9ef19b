/*
 * Outcome of an external integration operation; Success is 0 and so the default.
 */
namespace Altelor.Core.DataTransferObjects.External.MitaRen
{
    public enum OperationStatus
    {
        Success,
        Failure,
        SuccessWithErrors
    }
}
