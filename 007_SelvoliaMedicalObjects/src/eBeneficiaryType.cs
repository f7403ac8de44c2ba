using System;
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Type de relation entre un bénéficiaire et un assuré
	/// </summary>
	public enum eBeneficiaryType : short
	{
		/// <summary>
		/// Aucung bénéficiaire
		/// </summary>
		[Description("Aucun")]
		None = -1,

		/// <summary>
		/// Assuré
		/// </summary>
		[Description("Assuré")]
		Insurer = 0,

		/// <summary>
		/// Ascendant
		/// </summary>
		[Description("Ascendant")]
		Ascendancy = 1,

		/// <summary>
		/// conjoint
		/// </summary>
		[Description("Conjoint")]
		Wife = 2,

		/// <summary>
		/// conjoint divorcé
		/// </summary>
		[Description("Conjoint Divorcé")]
		DivorcedWife = 3,

		/// <summary>
		/// concubin
		/// </summary>
		[Description("Concubin")]
		Partner = 4,

		/// <summary>
		/// conjoint séparé
		/// </summary>
		[Description("Conjoint séparé")]
		SeparedWife = 5,

		/// <summary>
		/// Enfant
		/// </summary>
		[Description("Enfant")]
		Child = 6,

		/// <summary>
		/// conjoint veuf
		/// </summary>
		[Description("Conjoint Veuf")]
		WidowerWife = 8,

		/// <summary>
		/// Autre ayant-droit
		/// </summary>
		[Description("Autres ayant droit")]
		Other = 9
	}
}
