/*
 * Requests the sites available for authorization, carrying the till's request header together with
 * a UserName and a Password string.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosGetSitesForAuthorization
	{
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public string UserName { get; set; }

		[DataMember]
		public string Password { get; set; }
	}
}
