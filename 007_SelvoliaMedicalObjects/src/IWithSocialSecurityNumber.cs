namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Le numéro de sécurité sociale
	/// </summary>
	public interface IWithSocialSecurityNumber
	{
		/// <summary>
		/// NNI (Numéro National d'Identité)
		/// 2 1 57 07 2A 004 001 01 = 15 chars !!! N INSEE
		/// Pour les personnes non affilié à la sécu un numéro semblable sera donné a l'utilisateur.
		/// Si affilié a la sécu, il est <b>obligatoire</b>
		/// </summary>
		string SocialSecurityNumber { get; set; }
	}
}
