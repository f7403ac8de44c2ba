namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eHadSsiadInvoicingMode
	/// </summary>
	public enum eHadSsiadInvoicingMode : byte
	{
		/// <summary>
		/// Members after None take 1, 2 and 3 implicitly. Inserting one shifts the stored values of
		/// those that follow.
		/// </summary>
		None = 0,

		/// <summary>
		/// toutes les factures facturées à taux plein
		/// </summary>
		AllFull,

		/// <summary>
		/// première facture du mois facturée à taux plein, toutes les autres du mois facturées à 50% ou sans IDF
		/// </summary>
		FirstFullOtherHalf,

		/// <summary>
		/// normes hors HAD/SSIAD (domicile, gratuit ou atypiques)
		/// </summary>
		LikeCDC
	}
}
