/*
 * Adds IWithKM kilometre fields and two mutual records, both of one IMutual type TMutual.
 */
using Newtonsoft.Json;

namespace Selvolia.Medical.Mobile.WebApi
{
	public interface ICustomer<TMutual> : ICustomer, IWithKM where TMutual : IMutual
	{
		[JsonProperty("VitalMutuelle")]
		TMutual VitalMutuelle { set; get; }
		[JsonProperty("AttestationMutuelle")]
		TMutual AttestationMutuelle { set; get; }
	}
}
