/*
 * Defines the shared constants of the medical objects namespace: enumerations with fixed numeric
 * values, plus one static class of string code constants. Most members carry System.ComponentModel
 * Description texts in French, and many eMedicalType members also carry MultipleDescription
 * entries, often one of them marked with the Selection description type. The types hold no state
 * and call nothing. Their whole contract is each member's numeric or string value, so renumbering,
 * reordering or inserting implicit members changes what other code compares against. Several enums
 * choose explicit values with gaps, a zero member that is not named None, or power-of-two values.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Backed by short. Members from Allowance to NgapRule take implicit consecutive values 0 to
    /// 116, so adding a member anywhere before NgapRule shifts every later one by one, while a
    /// member appended after NgapRule becomes 117. The accounting group restarts at explicit values
    /// from 201, leaving 117–200 free. C# accepts duplicate enum values without error, so an
    /// implicit run growing past 200 would share numbers with the accounting members.
    /// </summary>
    public enum eMedicalType : short
    {
        [MultipleDescription("Prestations (table SV 1)")]
        Allowance = 0,
        [MultipleDescription("Prestations compatibles avec une Spécialité de PS (table SV 2)")]
        AllowanceSpeciality,
        [MultipleDescription("Prestations compatibles avec un type de Bénéficiaire (table SV 3)")]
        AllowanceBeneficiary,
        [MultipleDescription("Taux AMO et plages de coefficients des prestations (table SV 4)")]
        AllowanceDiverse,
        [MultipleDescription("Prestations compatibles avec un Qualificatif de dépense (table SV 7)")]
        AllowanceQualifier,
        [MultipleDescription("Prestations associées à une prestation support (table SV 12)")]
        AllowanceAssociation,
        [MultipleDescription("Prestations soumises à supplément dérogatoire SMG (table SV 30)")]
        AllowanceSmg,
        [MultipleDescription("Tarifs des prestations")]
        AllowancePrice,
        /// <summary>
        /// Value 8. It carries no attribute at all, so a reflection lookup of Description or
        /// MultipleDescription on it finds nothing, unlike its neighbours.
        /// </summary>
        SpecialitySaturdayIncrease,
        [Description("Mot de passe")]
        Password,
        [Description("Localité")]
        [MultipleDescription("Localités")]
        [MultipleDescription("Sélection d'une localité", Web.Services.eDescriptionType.Selection)]
        Locality,
        [Description("Prescripteurs")]
        [MultipleDescription("Prescripteurs")]
        [MultipleDescription("Sélection d'un prescripteur", Web.Services.eDescriptionType.Selection)]
        Prescriber,
        [Description("A.M.O.")]
        [MultipleDescription("AMO (Assurance Maladie Obligatoire)")]
        [MultipleDescription("Sélection d'une AMO", Web.Services.eDescriptionType.Selection)]
        Amo,
        [Description("A.M.C.")]
        [MultipleDescription("AMC (Assurance Maladie Complémentaire)")]
        [MultipleDescription("Sélection d'une AMC", Web.Services.eDescriptionType.Selection)]
        Amc,
        [MultipleDescription("Structures")]
        [MultipleDescription("Sélection d'une Structure", Web.Services.eDescriptionType.Selection)]
        Structure,
        [Description("Support AMO")]
        AmoSupport,
        [Description("Support AMC")]
        AmcSupport,
        [Description("Formule du support AMC")]
        AmcSupportFormula,
        [MultipleDescription("Patients")]
        [MultipleDescription("Sélection d'un patient", Web.Services.eDescriptionType.Selection)]
        Patient,
        [MultipleDescription("Nomenclature des actes")]
        [MultipleDescription("Sélection d'un acte NGAP", Web.Services.eDescriptionType.Selection)]
        Ngap,
        [MultipleDescription("Montants du PMSS (Plafond Mensuel Sécurité Sociale)")]
        Pmss,
        [MultipleDescription("Jours fériés")]
        PublicHoliday,
        [MultipleDescription("Vos TLAs")]
        Tla,
        TlaHp,
        SvCardReaderComPort,
        [Description("BAL SESAM-Vitale")]
        [MultipleDescription("BAL FSE SESAM-Vitale")]
        [MultipleDescription("Sélection de la BAL FSE SESAM-Vitale", Web.Services.eDescriptionType.Selection)]
        BalSv,
        BalSvHp,
        BalSvProvider,
        [MultipleDescription("Conventions de Télétransmission AMC")]
        [MultipleDescription("Sélection d'une convention AMC", Web.Services.eDescriptionType.Selection)]
        AmcConvention,
        [MultipleDescription("Correspondances Mutuelle-AMC")]
        [MultipleDescription("Sélection d'une correspodance AMC", Web.Services.eDescriptionType.Selection)]
        AmcCorrespondence,
        [MultipleDescription("Regroupements AMC")]
        [MultipleDescription("Sélection d'un regroupement AMC", Web.Services.eDescriptionType.Selection)]
        AmcGrouping,
        [Description("Formule AMC")]
        [MultipleDescription("Formules de calcul de la part AMC")]
        [MultipleDescription("Sélection d'une formule AMC", Web.Services.eDescriptionType.Selection)]
        AmcFormula,
        [Description("Paramètre de formule")]
        AmcFormulaParam,
        [MultipleDescription("Codification des AMO (Assurance Maladie Obligatoire)")]
        [Description("Codification AMO")]
        AmoCodification,
        [Description("Couverture AMO")]
        [MultipleDescription("Couvertures de prise en charge AMO")]
        [MultipleDescription("Sélection d'une couverture de prise en charge AMO", Web.Services.eDescriptionType.Selection)]
        AmoCoverage,
        AmoCoverageAllowance,
        AmoCoverageSpeciality,
        [MultipleDescription("Régimes autorisant l'envoi d'une FSE d'AT (table SV 11.2)")]
        AmoAllowingAtFseSending,
        [MultipleDescription("Régimes acceptant les FSE d'AT (table SV 11.3)")]
        AmoRegimeAcceptingAtFse,
        [MultipleDescription("Caisses refusant les FSE d'AVP (table SV 11.4)")]
        AmoRefusingAvpFse,
        AmoRegimeCoveringAtRisk,
        [Description("Professionnel de santé")]
        [MultipleDescription("Professionnels de santé")]
        [MultipleDescription("Sélection d'un professionnel de santé", Web.Services.eDescriptionType.Selection)]
        Hp,
        [Description("PS Exécutant")]
        [MultipleDescription("Remplacements")]
        HpExecute,
        [Description("Données carte PS")]
	    HpSmartcard,
        [Description("Situation de facturation")]
        [MultipleDescription("Données CPS")]
        [MultipleDescription("Sélection d'une situation de facturation", Web.Services.eDescriptionType.Selection)]
        HpSmartcardContext,
        [Description("Facture")]
        Invoice,
        [Description("Elément de facture")]
        InvoiceItem,
        [Description("OCT")]
        Oct,
        OctSubscription,
        [Description("Prescription")]
        [MultipleDescription("Prescriptions")]
        [MultipleDescription("Sélection d'une prescription", Web.Services.eDescriptionType.Selection)]
        Prescription,
        Treatment,
        [Description("Soin")]
        TreatmentCare,
        [Description("Demande d'accord préalable")]
        TreatmentCareAgreement,
        TreatmentInterval,
        [Description("Paramètre")]
        Parameter,
        [Description("RDV")]
        [MultipleDescription("Rendez-vous")]
        [MultipleDescription("Sélection d'un rendez-vous", Web.Services.eDescriptionType.Selection)]
        Rdv,
        RdvTreatmentCare,
        SvSession,
        SvSessionEvent,
        SvMessageOut,
        [Description("Fichier")]
        LotFile,
        [Description("Lot")]
        FseDreLot,
        [Description("FSE/DRE")]
        FseDre,
        SvMessageIn,
        SvMessageService,
        SvFileIn,
        SvArl,
        SvAnr,
        SvRsp,
        [MultipleDescription("Emetteurs de confiance de conventions AMC")]
        [MultipleDescription("Sélection d'un émetteur de confiance", Web.Services.eDescriptionType.Selection)]
        SvTrustTransmitter,
        SvTrustTransmitterHP,
        SvStandardizedFileIn,
        TreatmentWorkAccident,
        [Description("Données Vitale")]
        Vitale,
        VitaleAmc,
        VitaleAmoRight,
        [MultipleDescription("Bénéficiaires en carte Vitale")]
        [MultipleDescription("Sélection du bénéficiaire des soins", Web.Services.eDescriptionType.Selection)]
        VitaleBeneficiary,
        VitaleBeneficiaryRuf,
        VitaleCoverage,
        VitaleFamilyAmoService,
        VitaleInsurer,
        VitaleMutual,
        VitaleMutualRight,
        VitaleWorkAccident,
        Number,
        [Description("Zone")]
        [MultipleDescription("Zones ou Tournées")]
        [MultipleDescription("Sélection d'une zone ou tournée", Web.Services.eDescriptionType.Selection)]
        Zone,
        [Description("Planning")]
        Planning,
        [Description("Numérisation")]
        [MultipleDescription("Sélection d'un document SCOR", Web.Services.eDescriptionType.Selection)]
        Ged,
        [Description("Lot SCOR")]
        LotScor,
        [Description("PJ SCOR")]
        [MultipleDescription("Liste des pièces justificatives SCOR", Web.Services.eDescriptionType.Selection)]
        ScorPj,
        [Description("Article NGAP")]
        NgapArticle,
        [Description("Couple NGAP")]
        NgapCouple,
        Cache,
        [Description("Accès application mobile")]
        [MultipleDescription("Accès application mobile")]
        AlbusMobileUser,
        [Description("Démarches de soins infirmier")]
        [MultipleDescription("Démarches de soins infirmier")]
        Dsi,
        DsiPlanning,
        DsiSummary,
        [Description("Impayés ou encaissements")]
        Writing,
        [MultipleDescription("Absences")]
        Absence,
        [Description("Sélection du cabinet")]
        [MultipleDescription("Sélection du cabinet")]
        CabinetUser,
        Certificate,
        StatPrintOption,
        [Description("Pathologie")]
        [MultipleDescription("Pathologies")]
        [MultipleDescription("Sélection d'une pathologie", Web.Services.eDescriptionType.Selection)]
        Pathology,
        [MultipleDescription("Historique des pathologies")]
        [MultipleDescription("Historique des pathologies", Web.Services.eDescriptionType.Selection)]
        PathologyHistory,
        [MultipleDescription("Exportations comptables")]
        [MultipleDescription("Exportations comptables", Web.Services.eDescriptionType.Selection)]
        Accounting,
        [Description("Dépôts")]
        [MultipleDescription("Remises en banque")]
        Deposit,
        AmoCodificationAccount,
        Assertion,
        ConsentPatient,
        WritingLine,
        Deletion,
        [Description("Remplacement")]
        Replacement,
        Media,
        RdvMovement,
        Fusion,
        RdvAssociation,
        /// <summary>
        /// NgapRule is the last implicit member, at value 116, closing the consecutive run that
        /// started at Allowance = 0.
        /// </summary>
        NgapRule,
        /// <summary>
        /// Accounting members use explicit values grouped by tens (201, 211, 221 …), and a member
        /// after an explicit one takes the next number. FiscalYearRevenueCreationHpDefaultAccount
        /// is 213, AccountancyWritingLine 242, AssetDepreciation 252, AccountancyWritingLineGuide
        /// 262 and AccountancyHp 272. A further member added after 213 would take 214.
        /// </summary>
        [Description("Compte comptable")]
        Account = 201,
        [Description("Comptabilité")]
        Accountancy = 211,
        [Description("Année fiscale dans laquelle les recettes d'un PS sont enregistrées")]
        FiscalYearRevenueCreationHp = 212,
        [Description("Compte par défaut du PS à utiliser pour enregistrer une recette")]
        FiscalYearRevenueCreationHpDefaultAccount,
        [Description("Exercice comptable")]
        FiscalYear = 221,
        [Description("Exercice comptable associé à des comptes")]
        FiscalYearAccount = 222,
        [Description("Extrait bancaire")]
        BankAccountStatement = 231,
        [Description("Ecriture comptable")]
        AccountancyWriting = 241,
        [Description("Ligne comptable")]
        AccountancyWritingLine,
        [Description("Immobilisation")]
        Asset = 251,
        [Description("Amortissement")]
        AssetDepreciation,
        [Description("Guide d'écriture comptable")]
        AccountancyWritingGuide = 261,
        [Description("Guide de ligne comptable")]
        AccountancyWritingLineGuide,
        [Description("Utilisateurs ayant les droits sur une compta")]
        AccountancyUserRight = 271,
        [Description("PS associés à une compta")]
        AccountancyHp,
    }

    /// <summary>
    /// Byte-backed, with every value written out, so each state's number stays fixed whatever the
    /// member order.
    /// </summary>
    public enum eMessageProcessing : byte
    {
        [Description("Non traité")]
        NotProcessed = 0,
        [Description("Traité")]
        Processed = 1,
        [Description("Non rapproché")]
        Unreconciled = 2,
        [Description("Corrompu")]
        Corrupt = 3,
    }

    /// <summary>
    /// None is 0 with an empty Description, so the default value carries blank text. The flow kinds
    /// follow implicitly, from AmcFlow = 1 to AllowanceRecall = 7.
    /// </summary>
    public enum eNatureUpFlow : short
    {
        [Description("")]
        None = 0,
        [Description("Flux AMC")]
        AmcFlow,
        [Description("SESAM Dégradé ou Flux B2")]
        DegradedFlow,
        [Description("DRE")]
        DreFlow,
        [Description("FSE")]
        FseFlow,
        [Description("Facture papier AMO ou AMO+AMC")]
        PaperAmoOrAmoAmcFlow,
        [Description("Facture papier AMC")]
        PaperAmcFlow,
        [Description("Rappel sur prestation")]
        AllowanceRecall
    }

    /// <summary>
    /// Activated is 0, so a default or zero-initialized value reads as Activated; Deactivated is 2.
    /// </summary>
    public enum eNgapState : short
    {
        [Description("Activé")]
        Activated = 0,
        [Description("Import d'Albus 8")]
        Albus8Imported,
        [Description("Désactivé")]
        Deactivated
    }

    /// <summary>
    /// Each named code's value equals the number in its name (N531 = 531), so casting a parsed
    /// integer keeps that number. An integer with no matching member still casts without error but
    /// fails Enum.IsDefined.
    /// </summary>
    public enum eNoemiePsStandardCode : short
    {
        None = 0,
        N531 = 531,
        N534 = 534,
        N536 = 536,
        N572 = 572,
        N573 = 573,
        N576 = 576,
        N577 = 577,
        N580 = 580,
        N603 = 603,
        N613 = 613,
        N900 = 900,
    }

    /// <summary>
    /// Backed by int, unlike most enums here. None = 0 is the default, with User at 1 and
    /// Accountancy at 2.
    /// </summary>
    public enum eParameterOwnerType
    {
        None = 0,
        User,
        Accountancy,
    }

    /// <summary>
    /// Values run implicitly from StsParameter = 0 to NextInstallmentsTileParameter = 13; inserting
    /// a member in the middle renumbers every member after it.
    /// </summary>
    public enum eParameterType : short
    {
        StsParameter = 0,
        ScorParameter,
        ScanParameter,
        PlanningSlotParameter,
        GalssParameter,
        InvoicingParameter,
        PrescriptionParameter,
        WeatherParameter,
        BookmarksParameter,
        HomeTilesParameter,
        AccountParameter,
        SchedulerParameter,
        CndaParameter,
        NextInstallmentsTileParameter,
    }

    /// <summary>
    /// Active, Inactive and Dead are 0–2, while All is set apart at 7. A new situation appended
    /// after Dead takes 3, which stays clear of All.
    /// </summary>
    public enum ePatientSituation : byte
    {
        [Description("Actif")]
        Active = 0,
        [Description("Inactif")]
        Inactive,
        [Description("Décédé")]
        Dead,
        [Description("Tout")]
        All = 7
    }

    /// <summary>
    /// None = 0 has an empty Description. Amo and Amc, values 2 and 3, are described as Caisse and
    /// Mutuelle, and Other is 5.
    /// </summary>
    public enum ePayerType : byte
    {
        [Description("")]
        None = 0,
        [Description("Patient")]
        Patient,
        [Description("Caisse")]
        Amo,
        [Description("Mutuelle")]
        Amc,
        [Description("HAD/SSIAD")]
        HadSsiad,
        [Description("Autre")]
        Other
    }

    /// <summary>
    /// None (Aucun) is 0, so the default is no payment mode; the remaining modes run from Cash = 1
    /// to Package = 7.
    /// </summary>
    public enum ePaymentMode : byte
    {
        [Description("Aucun")]
        None = 0,
        [Description("Espèces")]
        Cash,
        [Description("Chèque")]
        Check,
        [Description("TIP")]
        Tip,
        [Description("Virement")]
        Transfer,
        [Description("Carte bancaire")]
        CreditCard,
        [Description("Privé")]
        Private,
        [Description("Forfait")]
        Package
    }

    /// <summary>
    /// Unknown = 0 is the default; Morning, Afternoon and Evening are 1–3 and Permanency is 4.
    /// </summary>
    public enum ePlanningType : short
    {
        Unknown = 0,
        Morning = 1,
        Afternoon = 2,
        Evening = 3,
        Permanency = 4,
    }

	/// <summary>
	/// None is 99, not 0, so default(ePracticeMode) and any zero-initialized field are Liberal
	/// rather than None. Substitute (4) and Volunteer (7) leave 2–3 and 5–6 unused.
	/// </summary>
	public enum ePracticeMode : short
    {
        None = 99,
        Liberal = 0,
        Salaried = 1,
        Substitute = 4,
        Volunteer = 7
    }

    /// <summary>
    /// Backed by int, with no member at 0, so default(ePrescriptionSavingMode) matches no named
    /// mode. The first group is 1–4 and the ForInvoicing and DocumentsAndMediaOnly members take
    /// 11–13, leaving 5–10 free.
    /// </summary>
    public enum ePrescriptionSavingMode
    {
        CreatePrescription = 1,
        EditPrescription = 2,
        RenewPrescription = 3,
        DuplicatePrescription = 4,
        CreatePrescriptionForInvoicing = 11,
        ReplacePrescriptionForInvoicing = 12,
        DocumentsAndMediaOnly = 13,
    }

    /// <summary>
    /// EditedFromEvbeTec is 0 and therefore the default; Draft is 2.
    /// </summary>
    public enum ePrescriptionState : short
    {
        EditedFromEvbeTec = 0,
        NewFromAtlApplication = 1,
        Draft = 2,
    }

    /// <summary>
    /// Unknown = 0 is the default. After the explicit Rdv = 1, Prescription and Specialty take 2
    /// and 3 implicitly.
    /// </summary>
    public enum eRdvCareLocationSource
    {
        Unknown = 0,
        Rdv = 1,
        Prescription,
        Specialty,
    }

    /// <summary>
    /// None (0) has no Description, unlike the three location kinds. Gratuit (3) is described as an
    /// unbilled home location.
    /// </summary>
    public enum eRdvCareLocationType : short
    {
        None = 0,
        [Description("Cabinet")]
        Cabinet = 1,
        [Description("Domicile")]
        Domicile = 2,
        [Description("Domicile non facturé")]
        Gratuit = 3
    }

    /// <summary>
    /// Here None is the last member (5) and Unknown = 0 is the default, so a zero value means
    /// Unknown, not None.
    /// </summary>
    public enum eRdvHpSource
    {
        Unknown = 0,
        InvoicedRdv,
        Rdv,
        Planning,
        Specialty,
        None,
    }

    /// <summary>
    /// Only two states, Normal = 0 and Done = 10, leaving 1–9 unused.
    /// </summary>
    public enum eRdvState : short
    {
        Normal = 0,
        Done = 10
    }

    /// <summary>
    /// Created is 0 and every other member lies between 50 and 57, so any value of 50 or more is
    /// one of the Charged-named states. ChargedNotDone (57) carries the description of a
    /// non-billable, not-performed care.
    /// </summary>
    public enum eRdvTreatmentCareState : short
    {
        [Description("Créé")]
        Created = 0,
        [Description("Facturé")]
        Charged = 50,
        [Description("Facturé mais exlus par le moteur NGAP")]
        ChargedButExcludedByNgapEngine = 52,
        [Description("Facturé pour un PS fictif")]
        ChargedForFictionalHp = 55,
        [Description("Facturé car un rdv archivé")]
        ChargedForArchived = 56,
        [Description("Non facturable (non réalisé)")]
        ChargedNotDone = 57
    }

    /// <summary>
    /// Sante is 0 and so the default, followed by Perso = 1 and Patient = 2.
    /// </summary>
    public enum eRdvType : short
    {
        Sante = 0,
        Perso = 1,
        Patient = 2
    }

    /// <summary>
    /// Unknown = 0 is the default; the sources run from InvoicedRdv = 1 to Locality = 5.
    /// </summary>
    public enum eRdvZoneSource
    {
        Unknown = 0,
        InvoicedRdv,
        Rdv,
        Treatment,
        Zone,
        Locality
    }

    /// <summary>
    /// A static class of string constants, not an enum, so regime codes keep their two-digit form
    /// with a leading zero ("01", not 1) and compare as strings. Because they are const, their
    /// values are compiled into each caller, so changing one takes effect only once callers are
    /// rebuilt.
    /// </summary>
    public static class eRegimeCode
    {
        public const string None = "";
        public const string General = "01";
        public const string Agricole = "02";
        public const string Ampi = "03";
        public const string Sncf = "04";
        public const string Ratp = "05";
        public const string Enim = "06";
        public const string Mines = "07";
        public const string Cnmss = "08";
        public const string Bdf = "09";
        public const string Crpcen = "10";
        public const string Ccip = "12";
        public const string Regime14 = "14";
        public const string Regime15 = "15";
        public const string PortBordeaux = "16";
        public const string Cavimac = "90";
        public const string Autres = "99";

        public const string Mutualiste91 = "91";
        public const string Mutualiste92 = "92";
        public const string Mutualiste93 = "93";
        public const string Mutualiste94 = "94";
        public const string Mutualiste95 = "95";
        public const string Mutualiste96 = "96";
        /// <summary>
        /// Mutualiste99 and Autres share the value "99", so a comparison with either matches the
        /// same code, and the two cannot both be case labels in one switch.
        /// </summary>
        public const string Mutualiste99 = "99";
    }

    /// <summary>
    /// All is short.MaxValue (32767), far above the delays 0–2, so delays appended after
    /// Yesterday18H (3, 4 …) never reach it.
    /// </summary>
    public enum eReminderDelay : short
    {
        Never = 0,
        OneHourBefore = 1,
        Yesterday18H = 2,

        All = short.MaxValue,
    }

    /// <summary>
    /// Values are powers of two (1, 2, 4 … 32), so supports can be combined with |; for example,
    /// VitaleCard | PatientFile = 12. Without a [Flags] attribute, ToString on such a combination
    /// returns "12" rather than the member names.
    /// </summary>
    public enum eRightsSupportType : short
    {
        None = 0,
        OrganizationCertificate = 1,
        SocialSecurityCard = 2,
        VitaleCard = 4,
        PatientFile = 8,
        AmcSupportedReference = 16,
        ADRi = 32
    }

    /// <summary>
    /// Every value is explicit, from None = 0 (not covered) to FreeCare = 5.
    /// </summary>
    public enum eRiskType : short
    {
        [Description("Non pris en charge")]
        None = 0,
        [Description("Maladie")]
        Disease = 1,
        [Description("Maternité")]
        Maternity = 2,
        [Description("Accident du travail")]
        WorkAccident = 3,
        [Description("Prévention")]
        Prevention = 4,
        [Description("Soins médicaux Gratuit")]
        FreeCare = 5
    }

    /// <summary>
    /// Link is 0 and the default; PaperExternalLink is 1 and SentExternalLink is 2.
    /// </summary>
    public enum eScorPjType : short
    {
        [Description("Document")]
        Link = 0,
        [Description("Papier")]
        PaperExternalLink,
        [Description("Document lié")]
        SentExternalLink
    }

    /// <summary>
    /// Implicit values from 0 to 13: SV_Sans_Vitale is 9, HadSsiad 10, HorsNomenclature 11, S6 12
    /// and S7 13. S6 and S7 are the only members without a Description.
    /// </summary>
    public enum eSecureType : short
    {
        [Description("Aucune")]
        None = 0,
        [Description("Papier")]
        Paper,
        [Description("X-Modem")]
        Xmodem,
        [Description("SV dégradé")]
        SV_Degraded,
        [Description("SV avec Vitale")]
        SV_Vitale,
        [Description("Internet")]
        Internet,
        [Description("SV en visite")]
        SV_Visite,
        [Description("SV TLA")]
        SV_TLA,
        [Description("SV désynchronisé")]
        SV_Desynchro,
        [Description("SV sans Vitale")]
        SV_Sans_Vitale,
        [Description("Facturation pour un organisme HAD / SSIAD")]
        HadSsiad,
        [Description("Acte Hors Nomenclature")]
        HorsNomenclature,
        S6,
        S7
    }

    /// <summary>
    /// Localhost = 0 is the default mode, and Manual is 3.
    /// </summary>
    public enum eSmtpMode : short
    {
        [Description("SMTP Local")]
        Localhost = 0,
        [Description("SMTP Hébergeur")]
        HostProvider,
        [Description("SMTP Automatique")]
        Auto,
        [Description("SMTP sur fiche BAL")]
        Manual
    }

    /// <summary>
    /// Degraded = 0 is the default, with Secured at 1 and Paper at 2.
    /// </summary>
    public enum eSubstituteInvoiceMode : short
    {
        Degraded = 0,
        Secured,
        Paper
    }

    /// <summary>
    /// Byte-backed. NeverActivated = 0 is the default, so a fresh value reads as never activated,
    /// and Terminated is 3.
    /// </summary>
    public enum eSubstituteWithCpsSessionStatus : byte
    {
        NeverActivated = 0,
        Activated,
        NotActivated,
        Terminated,
    }
}
