namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAmcDataType
	/// </summary>
	public enum eAmcDataType : short
	{
		/// <summary>
		/// Aucun
		/// </summary>
		None = 0,

		/// <summary>
		/// Renseigne mutuelle
		/// </summary>
		Mutual = 1,

		/// <summary>
		/// Renseigne complémentaire
		/// </summary>
		Amc = 2,

		/// <summary>
		/// Renseigne bénéficiaire au dessus des limites de l'amo
		/// </summary>
		BeneficiaryAmoService = 4,

		/// <summary>
		/// Renseigne mutuelle et/ou bénéficiaire au dessus des limites de l'amo
		/// </summary>
		BeneficiaryAmoServiceAndMutual = 5,

		/// <summary>
		/// Renseigne complémentaire et/ou bénéficiaire au dessus des limites de l'amo
		/// </summary>
		BeneficiaryAmoServiceAndAmc = 6,
	}
}
