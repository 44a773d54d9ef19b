/*
 * Converts objects to and from XML with DataContractSerializer, using the type T given at the
 * call. Serialize writes to a memory stream and reads it back as text. Deserialize parses a
 * string. TryDeserialize runs the same parse but turns any exception into false with default(T).
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Altelor.Core.Functions
{
	public static class XmlSerializerHelper
	{
		public static T Deserialize<T>(string xmlString)
		{
			using (var stringReader = new StringReader(xmlString))
			{
				var xmlReader = XmlReader.Create(stringReader);
				var contractSerializer = new DataContractSerializer(typeof(T));
				return (T)contractSerializer.ReadObject(xmlReader);
			}
		}

		public static bool TryDeserialize<T>(string xmlString, out T @object)
		{
			var rlt = false;
			@object = default(T);
			try
			{
				using (var stringReader = new StringReader(xmlString))
				{
					var xmlReader = XmlReader.Create(stringReader);
					var contractSerializer = new DataContractSerializer(typeof(T));
					@object = (T)contractSerializer.ReadObject(xmlReader);
				}

				rlt = true;
			}
			catch
			{
			}

			return rlt;
		}

		public static string Serialize<T>(T obj)
		{
			using (var memoryStream = new MemoryStream())
			{
				var dataContractSerializer = new DataContractSerializer(typeof(T));
				dataContractSerializer.WriteObject(memoryStream, obj);
				// Rewinding is needed before reading, or ReadToEnd would start at the end of the
				// stream and return nothing.
				memoryStream.Seek(0, SeekOrigin.Begin);
				using (var streamReader = new StreamReader(memoryStream))
				{
					return streamReader.ReadToEnd();
				}
			}
		}
	}
}
