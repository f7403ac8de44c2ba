/*
 * Extends IAlbusMobileCore with a readable and writable string Key property.
 */
using Newtonsoft.Json;

namespace Selvolia.Medical.Mobile.WebApi
{
	public interface IAlbusMobileCoreKey : IAlbusMobileCore
	{
		string Key { get; set; }
	}
}
