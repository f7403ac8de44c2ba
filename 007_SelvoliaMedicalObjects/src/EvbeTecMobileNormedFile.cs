/*
 * Base for mobile normed-table records, each of which must supply a composite key.
 */
using Selvolia.Medical.Objects;

using SQLite;

namespace Selvolia.Medical.Objects
{
	public abstract class EvbeTecMobileNormedFile<T> : EvbeTecMobileObject<T> where T : EvbeTecMobileObject<T>
	{
		public abstract string GetCompositeKey();
	}
}
