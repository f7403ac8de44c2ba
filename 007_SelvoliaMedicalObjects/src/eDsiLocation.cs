namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eDsiLocation
	/// </summary>
	public enum eDsiLocation : short
	{
		/// <summary>
		/// Structure
		/// </summary>
		Structure = 1,

		/// <summary>
		/// A domicile
		/// </summary>
		Home = 2,
		
		/// <summary>
		/// Autre
		/// </summary>
		Other = 3,

		/// <summary>
		/// Inconnu
		/// </summary>
		Unknow =0,
	}
}
