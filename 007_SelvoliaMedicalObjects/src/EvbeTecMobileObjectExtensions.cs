/*
 * Reports an entity as synced whenever its TimeStampDatas is non-null.
 */
namespace Selvolia.Medical.Objects
{
	public static class EvbeTecMobileObjectExtensions
	{
		public static bool IsSync(this IEvbeTecMobileObject _entity)
		{
			return _entity.TimeStampDatas != null;
		}
	}
}
