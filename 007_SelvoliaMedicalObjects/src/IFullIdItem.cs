namespace Selvolia.Medical.Objects
{ 
	/// <summary>
	/// Identifiant multiple
	/// </summary>
	public interface IFullIdItem
	{
		/// <summary>
		/// Identifiants humains pour le client et le serveur
		/// </summary>
		AppFullIdentifier FullIdentifier { get; set; }
	}
}
