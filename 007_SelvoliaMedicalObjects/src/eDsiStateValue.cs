namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eDsiStateValue
	/// </summary>
	public enum eDsiStateValue : short
	{
		/// <summary>
		/// Sévère
		/// </summary>
		Severe = 1,
		/// <summary>
		/// Modéré
		/// </summary>
		Moderate = 2,
		/// <summary>
		/// Normal
		/// </summary>
		Normal = 3,
		/// <summary>
		/// Inconnu
		/// </summary>
		Unknow = 0,
	}
}
