/*
 * Enumerates AMC management types as short values 0–12. Only None, Single and Separate carry
 * descriptions, and None's description is empty, so it displays as blank.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SesamVitale.Objects
{
	public enum eAmcManagementType : short
    {
        [Description("")]
		None = 0,
        [Description("Gestion Unique")]
        Single = 1,
        [Description("Gestion Séparée")]
        Separate = 2,
        /// <summary>
        /// Members from 3 on have no Description attribute.
        /// </summary>
        AttestationRequiredElseSingle = 3,
        AttestationRequired = 4,
        AttestationRequiredElseNoAmc = 5,
        SingleManagement = 6,
        MultipleManagement = 7,
        MultipleManagementNamedSinglePayer = 8,
        SingleManagementWithoutAmcCode = 9,
        SingleWithDraw = 10,
        SingleWithoutDraw = 11,
        Bilateral = 12
	}
}
