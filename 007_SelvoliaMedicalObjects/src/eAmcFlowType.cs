/*
 * AMC flow kinds stored as short: None is 0, the others run 1 to 5.
 */
namespace Selvolia.Medical.Objects
{
	public enum eAmcFlowType : short
	{
		None = 0,

		NoAmcFlow = 1,

		InFse = 2,

		InFseByCoordinatedManagement = 3,

		InDre = 4,

		InDrp = 5
	}
}
