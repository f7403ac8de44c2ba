namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Unknown (0) is unset; Aucun (1) is an explicit answer.
    /// </summary>
    public enum eWoundExudate
    {
        Unknown = 0,
        Aucun = 1,
        Faible = 2,
        Moyen = 3,
        Important = 4,

        // Name used by the app (001): not filled in (no checkbox; Aucun stays the explicit answer).
        None = Unknown,
    }
}
