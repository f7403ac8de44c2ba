using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eCareLocationType
	/// </summary>
	public enum eCareLocationType : short
	{
		/// <summary>
		/// Autre sans IK
		/// </summary>
		[Description("Aucun")]
		None = 0,

		/// <summary>
		/// Sur l'exercice professionnel du médecin
		/// </summary>
		[Description("Cabinet")]
		Cabinet = 1,

		/// <summary>
		/// Au domicile du patient avec IK
		/// </summary>
		[Description("Domicile")]
		Domicile = 2,

		/// <summary>
		/// Au domicile du patient sans IK et IF
		/// </summary>
		[Description("Domicile non facturé")]
		Gratuit = 3,

		/// <summary>
		/// Au domicile du patient avec IF
		/// </summary>
		[Description("Domicile avec IF")]
		IFsansIK = 4,

		/// <summary>
		/// Au domicile du patient avec IK
		/// </summary>
		[Description("Domicile avec IK")]
		IKsansIF = 5,
	}
}
