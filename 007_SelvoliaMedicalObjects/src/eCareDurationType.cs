namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eCareDurationType
	/// </summary>
	public enum eCareDurationType : short
	{
		/// <summary>
		/// Inconnu
		/// </summary>
		None = 0,

		/// <summary>
		/// En nombre d'actes
		/// </summary>
		Acts = 1,

		/// <summary>
		/// En nombre de jours
		/// </summary>
		Days,

		/// <summary>
		/// En nombre de semaines
		/// </summary>
		Weeks,

		/// <summary>
		/// En nombre de mois
		/// </summary>
		Months,

		/// <summary>
		/// Indéterminée
		/// </summary>
		Unspecified,

		/// <summary>
		/// Nombre de RDV
		/// </summary>
		Rdvs
	}
}
