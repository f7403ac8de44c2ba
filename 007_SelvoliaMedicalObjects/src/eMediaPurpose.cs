namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// But de l'utilisation des média
	/// </summary>
	public enum eMediaPurpose : short
	{
		/// <summary>
		/// Média d'un prescription memo
		/// </summary>
		PrescriptionMemo = 0,

		/// <summary>
		/// Média d'un patient avatar
		/// </summary>
		PatientAvatar = 1,
	}
}
