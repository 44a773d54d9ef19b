/*
 * Data contract with no members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class CreateCatalogueResponse
	{
	}
}
