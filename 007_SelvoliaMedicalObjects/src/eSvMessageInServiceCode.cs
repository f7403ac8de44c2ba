/*
 * Lists the coded rejection and service reasons that an incoming message can carry, each with a
 * French description held in a DescriptionAttribute. The attribute is only reachable through
 * reflection; ToString returns the member name, such as "C1060", not the description. Each member
 * stores a short, and the number follows the code it stands for. Casting a number that no member
 * declares still yields a value, so code taking outside numbers should test it with
 * Enum.IsDefined. The thousands digit groups the codes: 1xxx for the mail envelope and attachment,
 * 2xxx for flow marking and file records, 3004 for batch dates, 4xxx for encryption, 9999 for
 * anything else.
 */
namespace Selvolia.Medical.Objects
{
    public enum eSvMessageInServiceCode : short
    {
        /// <summary>
        /// Zero is the default, so an unset field reads as Unknown and not as any real code.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Iconnu")]
        Unknown = 0,
        /// <summary>
        /// ARP and Unknown are the only members below 1000, which keeps them apart from the numeric
        /// rejection codes.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ARP")]
        ARP = 1,

        /// <summary>
        /// Codes 1010 to 1070 concern the message envelope: whether an attachment exists and how
        /// many, its compression, the MIME headers and the subject line.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Le fichier pièce jointe déclaré n'existe pas")]
        C1010 = 1010,
        [System.ComponentModel.DescriptionAttribute("Pas de pièce jointe")]
        C1020 = 1020,
        [System.ComponentModel.DescriptionAttribute("Plus d'une pièce jointe")]
        C1030 = 1030,
        [System.ComponentModel.DescriptionAttribute("Mauvais format de compression pour la pièce jointe")]
        C1031 = 1031,
        [System.ComponentModel.DescriptionAttribute("ContentType différent de \"APPLICATION/EDIconsent\"")]
        C1040 = 1040,
        [System.ComponentModel.DescriptionAttribute("Mime version invalide")]
        C1041 = 1041,
        [System.ComponentModel.DescriptionAttribute("ContentTransfertEncoding invalide")]
        C1045 = 1045,
        [System.ComponentModel.DescriptionAttribute("ContentDescription inconnu ou non autorisé")]
        C1050 = 1050,
        [System.ComponentModel.DescriptionAttribute("Sujet non conforme")]
        C1060 = 1060,
        /// <summary>
        /// C1061 to C1066 test the subject's subfields one at a time: the second must be 14
        /// characters, the third 19, and the fourth 5 characters that are numeric and consistent.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("1er souschamp inconnu ou non autorisé")]
        C1061 = 1061,
        [System.ComponentModel.DescriptionAttribute("2 ième souschamp du sujet absent ou de longueur différente de 14 caractères")]
        C1062 = 1062,
        [System.ComponentModel.DescriptionAttribute("3 ème souschamp du sujet absent ou de longueur différente de 19 caractères")]
        C1063 = 1063,
        [System.ComponentModel.DescriptionAttribute("Date et heure compostage non valides")]
        C1064 = 1064,
        [System.ComponentModel.DescriptionAttribute("4 ième souschamp du sujet absent ou de longueur différente de 5 caractères")]
        C1065 = 1065,
        [System.ComponentModel.DescriptionAttribute("4 ième souschamp non numérique ou incohérent")]
        C1066 = 1066,
        [System.ComponentModel.DescriptionAttribute("Sujet identique (message déjà transmis)")]
        C1070 = 1070,
        [System.ComponentModel.DescriptionAttribute("Rejet virus")]
        C1500 = 1500,
        /// <summary>
        /// Codes 2010 to 2040 concern how the flow is marked, such as real against test billing
        /// numbers, invoice and batch type marking, and B2 record order.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Incohérence du marquage des flux")]
        C2010 = 2010,
        [System.ComponentModel.DescriptionAttribute("Flux réel contenant un numéro de facturation de test")]
        C2011 = 2011,
        [System.ComponentModel.DescriptionAttribute("Marquage du type de facture et/ou du type de lot erroné")]
        C2012 = 2012,
        [System.ComponentModel.DescriptionAttribute("Marquage des flux incorrect")]
        C2020 = 2020,
        [System.ComponentModel.DescriptionAttribute("Erreur de séquencement dans les types B2")]
        C2030 = 2030,
        [System.ComponentModel.DescriptionAttribute("Incohérence sur le numéro AMC")]
        C2040 = 2040,
        /// <summary>
        /// C2110 to C2124 each test one field of the T000 record, such as transmitter type, norm,
        /// version, length 128 or the security zone.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("T000 : type émetteur différent de TP, TE, SI, ou CP")]
        C2110 = 2110,
        [System.ComponentModel.DescriptionAttribute("T000 : numéro d'émetteur non numérique")]
        C2111 = 2111,
        [System.ComponentModel.DescriptionAttribute("T000 : numéro d'émetteur différent du champ exercice")]
        C2112 = 2112,
        [System.ComponentModel.DescriptionAttribute("T000 : type+numéro de destinataire inconnu pour ce frontal")]
        C2113 = 2113,
        [System.ComponentModel.DescriptionAttribute("T000 : application différente de TR et TO (FSE) ou 98 et 99 (DRE)")]
        C2114 = 2114,
        [System.ComponentModel.DescriptionAttribute("T000 : identification du fichier non renseignée")]
        C2115 = 2115,
        [System.ComponentModel.DescriptionAttribute("T000 : norme différente de IF, MK, OO, OY, PE, TA, LB, PH, FR, ER, CP, CS ou CT")]
        C2116 = 2116,
        /// <summary>
        /// Shares its description with C2116, so only the number tells the two apart in a displayed
        /// list.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("T000 : norme différente de IF, MK, OO, OY, PE, TA, LB, PH, FR, ER, CP, CS ou CT")]
        C2117 = 2117,
        [System.ComponentModel.DescriptionAttribute("T000 : version norme différente de B2 ou DR")]
        C2118 = 2118,
        [System.ComponentModel.DescriptionAttribute("T000 : compactage différent de 0")]
        C2119 = 2119,
        [System.ComponentModel.DescriptionAttribute("T000 : cryptage différent de 0 ou 1")]
        C2120 = 2120,
        [System.ComponentModel.DescriptionAttribute("T000 : champ longueur différent de 128")]
        C2121 = 2121,
        [System.ComponentModel.DescriptionAttribute("T000 : numéro de destinataire non numérique")]
        C2122 = 2122,
        [System.ComponentModel.DescriptionAttribute("T000 : Zone Mise en Oeuvre Sécurité différent de 3 espaces")]
        C2123 = 2123,
        [System.ComponentModel.DescriptionAttribute("T000 : incohérence de l’adresse destinataire avec le numéro destinataire renseigné dans le fichier B2")]
        C2124 = 2124,
        /// <summary>
        /// C2210 to C2219 check the T999 record against the T000 values and test that its record
        /// and batch counts are numeric and correct.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("T999 : type émetteur différent du type 000")]
        C2210 = 2210,
        [System.ComponentModel.DescriptionAttribute("T999 : numéro émetteur différent du type 000")]
        C2211 = 2211,
        [System.ComponentModel.DescriptionAttribute("T999 : type destinataire différent du type 000")]
        C2212 = 2212,
        [System.ComponentModel.DescriptionAttribute("T999 : numéro destinataire différent du type 000")]
        C2213 = 2213,
        [System.ComponentModel.DescriptionAttribute("T999 : application différente de celle du type 000")]
        C2214 = 2214,
        [System.ComponentModel.DescriptionAttribute("T999 : identification du fichier différente de celle du type 000")]
        C2215 = 2215,
        [System.ComponentModel.DescriptionAttribute("T999 : nombre d'enregistrements incorrect")]
        C2216 = 2216,
        [System.ComponentModel.DescriptionAttribute("T999 : nombre de lots incorrect")]
        C2217 = 2217,
        [System.ComponentModel.DescriptionAttribute("T999 : nombre d'enregistrement non numérique")]
        C2218 = 2218,
        [System.ComponentModel.DescriptionAttribute("T999 : nombre de lots non numérique")]
        C2219 = 2219,
        /// <summary>
        /// Compares the FSE or DRE count in the file with the count given in a subfield of the SMTP
        /// subject.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Nombre de FSE ou de DRE incorrect par rapport au sous champ sujet du message SMTP")]
        C2300 = 2300,
        [System.ComponentModel.DescriptionAttribute("Date de création du lot non conforme")]
        C3004 = 3004,
        [System.ComponentModel.DescriptionAttribute("Flux chiffré en erreur")]
        C4000 = 4000,
        /// <summary>
        /// Carries the same text as C4000, so a description alone cannot show which of the two was
        /// received.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Flux chiffré en erreur")]
        C4005 = 4005,
        [System.ComponentModel.DescriptionAttribute("Certificat de chiffrement obsolète")]
        C4015 = 4015,
        [System.ComponentModel.DescriptionAttribute("Pièce jointe non chifrée")]
        C4025 = 4025,
        /// <summary>
        /// Declared after C4025 but numbered 4010; Enum.GetValues sorts by value, so lists built
        /// from it place C4010 before C4015.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Autre erreur")]
        C4010 = 4010,
        /// <summary>
        /// Shares the text "Autre erreur" with C4010 while sitting outside the 4xxx encryption
        /// group.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Autre erreur")]
        C9999 = 9999,
    }
}
