/*
 * Enumerates diagnosis causes for a message header as short codes. Its first six members repeat
 * the names and values of eDocumentDiagnosisCause, so a cast through short keeps them. R-prefixed
 * members in the 1010–1082 and 5020–5060 ranges each carry a French description. C-prefixed
 * members in 5100–5999 carry none, except C9999.
 */
using System;
using System.ComponentModel;

namespace Selvolia.Medical.SCOR.Objects
{
	/// <summary>
	/// Casting a header-only value such as R1010 to eDocumentDiagnosisCause gives an unnamed value,
	/// because that enum has no matching member.
	/// </summary>
	public enum eHeaderDiagnosisCause : short
    {
		/// <summary>
		/// Unlike None in eDocumentDiagnosisCause, this None has a description, so display text for
		/// 0 differs between the two enums.
		/// </summary>
		[Description("Aucun")]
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
        /// Each R member's value equals the number in its name, for example R1010 is 1010.
        /// </summary>
        [Description("La pièce jointe déclarée n’existe pas")]
        R1010 = 1010,
        [Description("Pas de pièce jointe")]
        R1020 = 1020,
        [Description("Plus d’une pièce jointe")]
        R1030 = 1030,
        [Description("Mauvais format de compression de la pièce jointe")]
        R1031 = 1031,
        [Description("Content-Type différent de « APPLICATION/EDI-consent »")]
        R1040 = 1040,
        [Description("Content-Description inconnu ou non autorisé")]
        R1050 = 1050,
        [Description("Sujet non-conforme")]
        R1060 = 1060,
        [Description("1er sous-champ du sujet inconnu ou non autorisé")]
        R1061 = 1061,
        [Description("2ème sous-champ du sujet absent ou de longueur différente de 9 caractères")]
        R1062 = 1062,
        [Description("3ème sous-champ du sujet absent ou de longueur différente de 17 caractères")]
        R1063 = 1063,
        [Description("Date et heure compostage non valides")]
        R1064 = 1064,
        [Description("Sujet identique (message déjà transmis)")]
        R1070 = 1070,
        [Description("Champ From vide ou avec une syntaxe incorrecte (code erreur non transmis au PR)")]
        R1080 = 1080,
        [Description("Emetteur non référencé dans le système d’accueil")]
        R1082 = 1082,
        [Description("Entête de message SEH absente")]
        R5020 = 5020,
        [Description("Plusieurs entêtes SEH présentent")]
        R5030 = 5030,
        [Description("Structure de données de l’entête SEH inexploitable")]
        R5050 = 5050,
        [Description("Structure de l’adresse télécommunication incorrecte")]
        R5060 = 5060,
        /// <summary>
        /// These C members are not in numeric order, for example C5115 comes before C5100. Their
        /// order has no effect because every value is explicit.
        /// </summary>
        C5115 = 5115,
        C5130 = 5130,
        C5131 = 5131,
        C5132 = 5132,
        C5133 = 5133,
        C5140 = 5140,
        C5100 = 5100,
        C5110 = 5110,
        C5111 = 5111,
        C5112 = 5112,
        C5113 = 5113,
        C5120 = 5120,
        C5121 = 5121,
        C5123 = 5123,
        C5124 = 5124,
        C5125 = 5125,
        C5122 = 5122,
        C5126 = 5126,
        C5170 = 5170,
        C5171 = 5171,
        C5172 = 5172,
        C5173 = 5173,
        C5150 = 5150,
        C5999 = 5999,
        /// <summary>
        /// 9999 is the highest value and still fits in the short underlying type, whose limit is
        /// 32767.
        /// </summary>
        [Description("Autre erreur")]
        C9999 = 9999
    }
}
