using System.ComponentModel;
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eInvoicingFlowType correspond à ApsType dans le BL context
	/// </summary>
	public enum eInvoicingFlowType : short
	{
		/// <summary>
		/// FSE a envoyer sans DRE
		/// </summary>
		[Description("FSE seule")]
		Fse_Only = 1,

		/// <summary>
		/// Duplicata de FSE avec ou sans FSEHA (DRE pas prise en compte)
		/// </summary>
		[Description("FSP seule")]
		Fsp_Only = 2,

		/// <summary>
		/// DRE à envoyer avec une FSE égale à 0, sans info patient, avec mx de A car non envoyé avec un scenario facteur
		/// </summary>
		[Description("DRE seule")]
		Dre_Only = 3,

		/// <summary>
		/// Duplicata de DRE avec une FSE égale à 0, sans info patient, avec mx de A car non envoyé avec un scenario facteur
		/// </summary>
		[Description("DRP seule")]
		Drp_Only = 4,

		/// <summary>
		/// FSE (FSEHA couplée ou pas) + DRE
		/// </summary>
		[Description("FSE+DRE")]
		Fse_And_Dre = 5,

		/// <summary>
		/// FSE (FSEHA couplée ou pas) + DRP
		/// </summary>
		[Description("FSE+DRP")]
		Fse_And_Drp = 6,

		/// <summary>
		/// DRP envoyée sans FSE
		/// </summary>
		[Description("FSP+DRP")]
		Fsp_And_Drp = 7,

		/// <summary>
		/// DRE type = 2. FSE annulée déjà facturée
		/// </summary>
		[Description("DRE d'annulation")]
		Dre_Cancellation = 8,

		/// <summary>
		/// DRE type = 3. FSE rectificative déjà facturée
		/// </summary>
		[Description("DRE Rectificative")]
		Dre_Correction = 9,

		/// <summary>
		/// Envoi d'un facteur pour une facture hors nomenclature
		/// </summary>
		[Description("Facture HAD/SSIAD")]
		Dr_HadSsiad = 10,

		/// <summary>
		/// Envoi d'un facteur pour une facture hors nomenclature
		/// </summary>
		[Description("Facture Hors Nomenclature")]
		Dr_HorsNomenclature = 11
	}
}
