using System.ComponentModel;
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eFseDreContentType : présence FSE/DRE dans la facture
	/// </summary>
	public enum eFseDreContentType : short
	{
		/// <summary>
		/// Inconnu
		/// </summary>
		[Description("Inconnu")]
		Unknown = 0,

		/// <summary>
		/// Présence de FSE ou Non sélectionné
		/// </summary>
		[Description("FSE")]
		FSE = 1,

		/// <summary>
		/// Présence de DRE
		/// </summary>
		[Description("DRE")]
		DRE = 2,
	}
}
