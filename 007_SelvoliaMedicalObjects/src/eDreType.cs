/*
 * DRE kinds stored as short: none, initial, cancellation or correction.
 */
namespace Selvolia.Medical.Objects
{
	public enum eDreType : short
	{
		None = 0,

		Initial = 1,

		Cancellation = 2,

		Correction = 3,
	}
}
