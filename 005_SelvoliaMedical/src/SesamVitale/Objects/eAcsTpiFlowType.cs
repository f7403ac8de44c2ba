/*
 * Lists ACS TPI flow types as int values 0–2, each with a French description; None is the default.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SesamVitale.Objects
{
	public enum eAcsTpiFlowType
	{
        [Description("Aucun")]
	    None = 0,
        [Description("Procédure standard SESAM-Vitale")]
        SVStandardProcedure = 1,
        [Description("Paiement coordonné par l'AMO")]
        AmoCoordinatedPayment = 2
	}
}
