/*
 * Carries a name and Guid Id, each marked for data-contract serialization and written as XML
 * attributes.
 */
using Selvolia;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Selvolia.Medical.Mobile.WebApi
{
	public class CabinetInfo
	{
		[DataMember]
		[XmlAttribute]
		public string Name { set; get; }
		[DataMember]
		[XmlAttribute]
		public Guid Id { set; get; }
	}
}
