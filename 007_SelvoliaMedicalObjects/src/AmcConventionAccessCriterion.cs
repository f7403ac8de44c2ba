/*
 * Holds one convention type and secondary endpoint pair that conventions and groupings are matched
 * against.
 */
namespace Selvolia.Medical.Objects
{
	public class AmcConventionAccessCriterion
	{
		public string ConventionType;
		public string SecondaryEndPoint;



		public AmcConventionAccessCriterion(string _conventionType, string _secondaryEndPoint)
		{
			ConventionType = _conventionType;
			SecondaryEndPoint = _secondaryEndPoint;
		}
	}
}
