using Selvolia;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Information sur le sexe
	/// </summary>
	public interface IGender : IWithSocialSecurityNumber
	{
		/// <summary>
		/// Le sexe
		/// </summary>
		eGender Gender { get; set; }
	}
}
