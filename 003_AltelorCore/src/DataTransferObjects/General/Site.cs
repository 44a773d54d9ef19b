/*
 * Sender site details that both SmartFreight builders copy into sender name, address and contact
 * fields. IfsPrinter reaches the connote only when label printing is requested.
 */
namespace Altelor.Core.DataTransferObjects.General
{
    public class Site
    {
        public string IfsName { get; set; }
        public string IfsLine1 { get; set; }
        public string IfsLine2 { get; set; }
        public string IfsSuburb { get; set; }
        public string IfsState { get; set; }
        public string IfsPostcode { get; set; }
        public string IfsContactName { get; set; }
        public string IfsTelephone { get; set; }
        public string IfsEmail { get; set; }
        public string IfsFax { get; set; }
		public string IfsPrinter { get; set; }
    }
}
