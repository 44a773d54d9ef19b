/*
 * Suburb name, state and postcode, sent as the receiver's add3 to add5.
 */
namespace Altelor.Core.DataTransferObjects.General
{
    public class Suburb
    {
        public string Name { get; set; }
        public string State { get; set; }
        public string PostCode { get; set; }
    }
}
