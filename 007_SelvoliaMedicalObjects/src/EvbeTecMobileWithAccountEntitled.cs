using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Debiteur
	/// </summary>
	public abstract class EvbeTecMobileWithAccountEntitled<T> : EvbeTecMobileObject<T> where T : EvbeTecMobileWithAccountEntitled<T>
	{
		/// <summary>
		/// Titulaire du compte
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AccountEntitled { get; set; }
	}
}
