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
        Custom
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
        Signature
    }

    /// <summary>
    /// Starts at 1; zero is not a defined mark.
    /// </summary>
    public enum eSoftwareMark
    {
        AlbuSoins = 1,
        ConvilogSoins,
        TopSoins
    }

    public enum eSubSoftwareMark
    {
        Nurse = 1,
        Prescriber,
    }

    /// <summary>
    /// Values are powers of two, e.g. 1, 2, 4.
    /// </summary>
    public enum eTreatmentPeriod
    {
        Unknown = 0,
        Morning = 1,
        Noon = 2,
        Evening = 4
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
        Sunday = 64
    }
}
