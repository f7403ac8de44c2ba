using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Etat d'une facture
	/// </summary>
	public enum eInvoiceState : short
	{
		/// <summary>
		/// Créée
		/// </summary>
		[Description("Créée")]
		Created = 0,
	
		/// <summary>
		/// Annulée avec avoir
		/// </summary>
		[Description("Annulée avec avoir")]
		CanceledWithAsset = 98,

		/// <summary>
		/// Annulée
		/// </summary>
		[Description("Annulée")]
		Canceled = 99,
	}
}
