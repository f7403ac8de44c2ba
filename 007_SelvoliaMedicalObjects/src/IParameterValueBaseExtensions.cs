/*
 * Copies the identifier and timestamp data from one parameter value to another.
 */
namespace Selvolia.Medical.Objects
{
	public static class IParameterValueBaseExtensions
	{
		public static void FillParameterValueBase(this IParameterValueBase _from, IParameterValueBase _to)
		{
			_to.Id = _from.Id;
			_to.TimeStampDatas = _from.TimeStampDatas;
		}
	}
}
