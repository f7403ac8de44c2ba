/*
 * Adds two address lines, LocKey and two phone fields to a named, keyed person, each with a
 * matching JsonProperty.
 */
using Newtonsoft.Json;

namespace Selvolia.Medical.Mobile.WebApi
{
	public interface IPerson : INamedPerson
	{
		[JsonProperty("Address1")]
		string Address1 { set; get; }

		[JsonProperty("Address2")]
		string Address2 { set; get; }

		[JsonProperty("LocKey")]
		string LocKey { set; get; }


		[JsonProperty("Phone")]
		string Phone { set; get; }
		[JsonProperty("Gsm")]
		string Gsm { set; get; }
	}
}
