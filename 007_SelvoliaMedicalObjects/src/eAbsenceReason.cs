/*
 * Absence reasons stored as short; Unknown is implicitly 0, and Description attributes supply
 * French labels.
 */
using System.ComponentModel;
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAbsenceReason
	/// </summary>
	public enum eAbsenceReason : short
	{
		[Description("Inconnu")]
		Unknown,

		[Description("Hospitalisation")]
		Hospital = 1,

		[Description("Congés")]
		Vacation = 2,

		[Description("Autre")]
		Other = 3,
	}
}
