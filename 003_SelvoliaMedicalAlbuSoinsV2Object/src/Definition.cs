using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    public enum eConstanteType
    {
        Unknown = 0,
        AVK,
        Diurese,
        Douleurs,
        FrequenceRespiratoire,
        Glycemie,
        Pouls,
        SaturationO2,
        Temperature,
        TensionArterielle,
        Custom,

        // Names used by the app (001).
        // Other spellings (Saturation02 with a zero).
        Avk = AVK,
        Frequencerespiratoire = FrequenceRespiratoire,
        Saturation02 = SaturationO2,
        Tensionarterielle = TensionArterielle,
        // User-defined type: ConstanteHelper.GetEnumValue gives Autre for any non-default id, and only Custom ones may be deleted.
        Autre = Custom,
        // No type.
        Empty = Unknown,
    }

    /// <summary>
    /// Zero means no media type set.
    /// </summary>
    public enum eMediaType
    {
        Unknown = 0,
        Photo,
        Memo,
        Avatar,
        Signature,

        // Names used by the app (001): Picture is a patient photo, Audio a voice memo.
        Picture = Photo,
        Audio = Memo,
    }

    /// <summary>
    /// Starts at 1; zero is not a defined mark.
    /// </summary>
    public enum eSoftwareMark
    {
        AlbuSoins = 1,
        ConvilogSoins,
        TopSoins,

        // Names used by the app (001, 002).
        // The AlbuSoins edition: 002's Albus app sets ALBUSOINS, and the app offers registration for Albus.
        ALBUSOINS = AlbuSoins,
        Albus = AlbuSoins,
        // Numbered marks (DroidInAppPurchaseManager: 1 ALBUSOINS, 2 TELDERIASOINS, 3 TOPSOINS), by value.
        SoftwareMark1 = AlbuSoins,
        SoftwareMark2 = ConvilogSoins,
        SoftwareMark3 = TopSoins,
        // Editions whose accounts a desktop software manages (LoginViewModel sends their users there for a lost password).
        AlbusReseauDistant = 4,
        EvbeTec = 5,
    }

    public enum eSubSoftwareMark
    {
        Nurse = 1,
        Prescriber,

        // Name used by 002: the Albus app is the nurses' edition.
        ALBUS = Nurse,
    }

    /// <summary>
    /// Values are powers of two, e.g. 1, 2, 4.
    /// </summary>
    public enum eTreatmentPeriod
    {
        Unknown = 0,
        Morning = 1,
        Noon = 2,
        Evening = 4,

        // Name used by the app (001): no period.
        None = Unknown,
    }

    /// <summary>
    /// One bit per day; all seven days together give 127.
    /// </summary>
    [Flags]
    public enum eTreatmentDay
    {
        Unknown = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64,

        // Names used by the app (001): French day names, and no day. (eTreatmentDay.Today, which changes
        // with the date, is a static extension property in eTreatmentDayHelper.)
        None = Unknown,
        Lundi = Monday,
        Mardi = Tuesday,
        Mercredi = Wednesday,
        Jeudi = Thursday,
        Vendredi = Friday,
        Samedi = Saturday,
        Dimanche = Sunday,
    }
}
