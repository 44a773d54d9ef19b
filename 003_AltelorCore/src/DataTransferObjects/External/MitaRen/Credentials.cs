/*
 * A plain user and password pair, which XmlSerializer writes as elements.
 */
using System;
using System.Xml.Serialization;

namespace Altelor.Core.DataTransferObjects.External.MitaRen
{
	public class Credentials
	{
		public String User { get; set; }
		public String Password { get; set; }
	}
}
