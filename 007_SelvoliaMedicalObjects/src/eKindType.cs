using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eCivility : Mr, Mme ou Mlle
	/// </summary>
	public enum eKindType : short
	{
		/// <summary>
		/// vide
		/// </summary>
		[Description("")]
		None = 0,

		/// <summary>
		/// Monsieur.
		/// </summary>
		[Description("M.")]
		Mr,

		/// <summary>Madame.</summary>
		[Description("Mme")]
		Mrs,

		/// <summary>Miss.</summary>
		[Description("Mle")]
		Miss,

		/// <summary>Enfant.</summary>
		[Description("Enfant")]
		Child
	}
}
