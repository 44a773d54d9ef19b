/*
 * Ties a record to a point of sale Shift and a reference number.
 */
using Altelor.Core.DataTransferObjects.PointOfSale;

namespace Altelor.Core.Interface
{
    public interface IShiftObject
    {
        Shift Shift { get; }

        string ReferenceNumber { get; }
    }
}
