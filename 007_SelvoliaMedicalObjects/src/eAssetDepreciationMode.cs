namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAssetDepreciationMode :
	/// </summary>
	public enum eAssetDepreciationMode : byte
	{
		/// <summary>
		/// Inconnu
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// Pas d'amortissement
		/// </summary>
		NoDepreciation,

		/// <summary>
		/// Linéaire
		/// </summary>
		Straightline,

		/// <summary>
		/// Dégressif
		/// </summary>
		Degressive
	}
}
