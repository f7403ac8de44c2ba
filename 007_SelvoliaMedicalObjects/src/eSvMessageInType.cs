/*
 * Sorts incoming messages by kind, stored as short values in groups of ten that each carry a
 * French label in a DescriptionAttribute. Values 10 to 16 are service variants, such as virus,
 * SMTP, file and encryption rejections.
 */
namespace Selvolia.Medical.Objects
{
    public enum eSvMessageInType : short
    {
        /// <summary>
        /// None is 0 and therefore the default, and its description is empty.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("")]
        None = 0,

        [System.ComponentModel.DescriptionAttribute("Service")]
        Service = 10,
        
        [System.ComponentModel.DescriptionAttribute("Service virus")]
        Virus = 11,
        
        [System.ComponentModel.DescriptionAttribute("Service ARP")]
        Arp = 12,
        
        [System.ComponentModel.DescriptionAttribute("Service SMTP")]
        ServiceSmtpRejection = 13,
        
        [System.ComponentModel.DescriptionAttribute("Service fichier")]
        ServiceFileRejection = 14,
        
        [System.ComponentModel.DescriptionAttribute("Service rejet chiffrement")]
        EncryptionRejection = 15,
        
        [System.ComponentModel.DescriptionAttribute("Service chiffrement")]
        EncryptionService = 16,

        [System.ComponentModel.DescriptionAttribute("ANR")]
        Anr = 20,
       
        [System.ComponentModel.DescriptionAttribute("ARL")]
        Arl = 30,

        [System.ComponentModel.DescriptionAttribute("RSP")]
        Rsp = 40,

        [System.ComponentModel.DescriptionAttribute("Fichier normé")]
        StandardizedFile = 50,

        [System.ComponentModel.DescriptionAttribute("ART")]
        Art = 60,

        [System.ComponentModel.DescriptionAttribute("SCOR")]
        [System.ObsoleteAttribute]
        Scor = 70,

        /// <summary>
        /// Unknown is 90 and labelled "Non SV"; it differs from None, which is 0.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Non SV")]
        Unknown = 90,
    }
}
