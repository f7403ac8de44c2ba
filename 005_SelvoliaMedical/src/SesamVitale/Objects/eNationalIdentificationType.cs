/*
 * Enumerates national identification types with French descriptions. ADELI is 0, so an unset value
 * reads as ADELI rather than as no value.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SesamVitale.Objects
{
	public enum eNationalIdentificationType : short
	{
		[Description("ADELI")]
		ADELI = 0,
		[Description("ADELI + N° d'employé")]
		CabinetADELIAndEmployNumber = 1,
		[Description("DRASS")]
		DRASS = 2,
		[Description("FINESS + N° d'employé")]
		FINESSAndEmploy = 3,
		[Description("SIREN + N° d'employé")]
		SIRENAndEmploy = 4,
		[Description("SIRET + N° d'employé")]
		SIRETAndEmploy = 5,
		[Description("RPPS + N° d'employé")]
		RPPSAndEmploy = 6,
		/// <summary>
		/// Value 7 is skipped, so RPPS is 8 and StudentNumber is 9. (eNationalIdentificationType)7
		/// has no name.
		/// </summary>
		[Description("RPPS")]
		RPPS = 8,
        [Description("Etudiant")]
        StudentNumber = 9
	}
}
