/*
 * Internal request to build a list report from Layout and Criteria strings for one master object,
 * with an ExportDirectory path.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
	[DataContract]
	public class InternalGenerateListReport
	{
		[DataMember]
		public InternalRequestHeader InternalRequestHeader { get; set; }

        [DataMember]
        public string Layout { get; set; }

        [DataMember]
        public string Criteria { get; set; }

        [DataMember]
        public string MasterObjectType { get; set; }

        /// <summary>
        /// Together with MasterObjectType, this Oid picks out the single master object the report
        /// is built for.
        /// </summary>
        [DataMember]
        public int MasterObjectOid { get; set; }

        [DataMember]
        public string ExportDirectory { get; set; }
	}
}
