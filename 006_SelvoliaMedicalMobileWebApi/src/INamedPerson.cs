/*
 * Adds a settable Name to the keyed IAlbusMobileCoreKey contract.
 */
using Newtonsoft.Json;

namespace Selvolia.Medical.Mobile.WebApi
{
	public interface INamedPerson : IAlbusMobileCoreKey
	{
		string Name { set; get; }
	}
}
