/*
 * Carrier values copied into the connote's carriername, service and accno elements.
 */
namespace Altelor.Core.DataTransferObjects.General
{
    public class Carrier
    {
        public string IfsCarrierName { get; set; }
        public string IfsService { get; set; }
        public string IfsAccountNumber { get; set; }
    }
}
