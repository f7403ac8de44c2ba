namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAmoRightsDocumentType
	/// </summary>
	public enum eAmoRightsDocumentType : short
	{
		/// <summary>
		/// Aucun
		/// </summary>
		None = -1,

		/// <summary>
		/// Aucun droits donnés
		/// </summary>
		NoPiece = 0,

		/// <summary>
		/// Attestation de droits
		/// </summary>
		RightsAttestation = 1,

		/// <summary>
		/// AncienneCarte Vitale
		/// </summary>
		SocialInsuranceCard = 2,

		/// <summary>
		/// Carte Vitale
		/// </summary>
		VitaleCard = 4,

		/// <summary>
		/// None (-1) means unset and is distinct from NoPiece (0). Value 3 is unused, and existing
		/// numbers must be kept.
		/// </summary>
		VitaleADRi = 5,
	}
}
