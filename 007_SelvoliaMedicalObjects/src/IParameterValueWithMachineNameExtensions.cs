/*
 * Copies the base parameter fields through the base extension, then the machine name, onto the
 * target.
 */
namespace Selvolia.Medical.Objects
{
	public static class IParameterValueWithMachineNameExtensions
	{
		public static void FillParameterValueWithMachineName(this IParameterValueWithMachineName _from, IParameterValueWithMachineName _to)
		{
			IParameterValueBaseExtensions.FillParameterValueBase(_from, _to);
			_to.MachineName = _from.MachineName;
		}
	}
}
