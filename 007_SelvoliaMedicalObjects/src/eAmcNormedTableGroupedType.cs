namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAmcNormedTableGroupedType
	/// </summary>
	public enum eAmcNormedTableGroupedType : short
	{
		/// <summary>
		/// Non groupées
		/// </summary>
		NotGrouped = 0,

		/// <summary>
		/// Groupées
		/// </summary>
		Grouped,
	}
}
