/*
 * Enumerates diagnosis causes for a document as short codes. Values 0–2 carry no description and
 * 100–102 carry French descriptions; every C-prefixed member has the value written in its name.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SCOR.Objects
{
	public enum eDocumentDiagnosisCause : short
    {
        None = 0,
        Accepted = 1,
        AcceptedOther = 2,
        [Description("Aucun ARL après 48H")]
        OutOfTime48H = 100,
        [Description("Lot de FSE rejeté")]
        FseBatchRejected = 101,
        [Description("Aucun ARL après un AR provisoire")]
        OutOfTime15J = 102,
        /// <summary>
        /// C-prefixed members have no Description attribute, so any display text for them has to
        /// come from somewhere other than this enum.
        /// </summary>
        C5230 = 5230,
        C5231 = 5231,
        C5232 = 5232,
        C5233 = 5233,
        C5234 = 5234,
        C5240 = 5240,
        C5241 = 5241,
        C5242 = 5242,
        C5252 = 5252,
        C5253 = 5253,
        /// <summary>
        /// C5270 is declared before C5260, which changes nothing because values are explicit, and
        /// Enum.GetValues returns members sorted by value.
        /// </summary>
        C5270 = 5270,
        C5260 = 5260,
        C5330 = 5330,
        C5331 = 5331,
        C5332 = 5332,
        C5333 = 5333,
        C5334 = 5334,
        C5340 = 5340,
        C5341 = 5341,
        C5342 = 5342,
        C5352 = 5352,
        C5370 = 5370,
        C5380 = 5380
    }
}
