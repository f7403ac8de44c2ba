/*
 * Concrete Result<T> for IItem types that adds no members.
 */
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public class EntityResult<T> : Result<T>
		where T : IItem
	{

	}
}
