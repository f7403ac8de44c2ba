namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eIntegrationMode
	/// </summary>
	public enum eIntegrationMode : byte
	{
		/// <summary>
		/// Deactivated
		/// </summary>
		Deactivated = 0,

		/// <summary>
		/// Auto
		/// </summary>
		Auto,
	}
}
