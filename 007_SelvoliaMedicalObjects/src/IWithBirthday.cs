namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// La date de naissance
	/// </summary>
	public interface IWithBirthday
	{
		/// <summary>
		/// Date de naissance
		/// Format 202020 ou  19750217 (peut aller jusq'a 19750200)
		/// Valeur vide dans -> 00000000
		/// Date physiquement impossible -> 00000000
		/// Le si NIR intégré est -> 00000000
		/// </summary>
		string Birthday { get; set; }
	}
}
