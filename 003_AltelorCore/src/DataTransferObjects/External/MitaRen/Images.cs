/*
 * ImageUpload bundles a header, credentials and ImageBundleDetails, which holds a store code and
 * zipped image bytes.
 */
using System;
using System.Xml.Serialization;

namespace Altelor.Core.DataTransferObjects.External.MitaRen
{
	/// <summary>
	/// XmlRoot names the root element ImageUploadRequest instead of the class name.
	/// </summary>
	[Serializable()]
	[XmlRoot("ImageUploadRequest")]
	public class ImageUpload
	{
		public MessageHeader MessageHeader { get; set; }
		public Credentials Credentials { get; set; }
		public ImageBundleDetails ImageBundleDetails { get; set; }
	}

	[Serializable()]
	public class ImageBundleDetails
	{
		public String StoreCode { get; set; }
		public Byte[] ImageZipFile { get; set; }
	}
}
