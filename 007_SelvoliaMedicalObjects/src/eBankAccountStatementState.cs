namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eBankAccountStatementState
	/// </summary>
	public enum eBankAccountStatementState : byte
	{
		/// <summary>
		/// En cours
		/// </summary>
		InProgress = 0,

		/// <summary>
		/// Exact
		/// </summary>
		Exact,

		/// <summary>
		/// Erreur
		/// </summary>
		Error,
	}
}
