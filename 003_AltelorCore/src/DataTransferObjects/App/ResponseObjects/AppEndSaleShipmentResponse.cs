/*
 * Declares no members, so the reply to AppEndSaleShipmentPicking carries no data of its own.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppEndSaleShipmentResponse
    {
    }
}
