namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// State fse ou Dre
	/// </summary>
	public enum eFseDreSimpleState : short
	{
		/// <summary>
		/// Autre pas trouvées
		/// </summary>
		Other = 0,

		/// <summary>
		/// Non standalone
		/// </summary>
		ToTransmit = 1,

		/// <summary>
		/// Fse à valider
		/// </summary>
		Rejected = 2,

		/// <summary>
		/// Fse ayant le flag valider
		/// </summary>
		Transmitted = 3,
	}
}
