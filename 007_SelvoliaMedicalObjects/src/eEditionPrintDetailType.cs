namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Type d'edition du détail
	/// </summary>
	public enum eEditionPrintDetailType
	{
		/// <summary>
		/// Edition du détail
		/// </summary>
		Detail = 0,

		/// <summary>
		/// Edition uniquement du résumé
		/// </summary>
		Summary,

		/// <summary>
		/// Edition du résumé
		/// </summary>
		All,
	}
}
