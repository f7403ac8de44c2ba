namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Type de comptabilité gérée par l'application
	/// </summary>
	public enum eAccountancyType : byte
	{
		/// <summary>
		/// Libérale
		/// </summary>
		Liberal = 0,
		/// <summary>
		/// SCP
		/// </summary>
		SCP,
		/// <summary>
		/// SDF
		/// </summary>
		SDF,
		/// <summary>
		/// SCM
		/// </summary>
		SCM,
	}
}
