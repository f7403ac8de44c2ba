namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eMediaState
	/// </summary>
	public enum eMediaState : short
	{
		/// <summary>
		/// Stored as short. New takes 1 implicitly.
		/// </summary>
		Unknown = 0,

		New,
	}
}
