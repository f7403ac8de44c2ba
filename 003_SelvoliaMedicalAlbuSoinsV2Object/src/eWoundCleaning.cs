namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Unknown differs from Aucun: 0 is unset, 1 is an explicit choice.
    /// </summary>
    public enum eWoundCleaning
    {
        Unknown = 0,
        Aucun = 1,
        Eau = 2,
        SerumPhysio = 3,
        Antiseptique = 4,

        // Names used by the app (001): not filled in (the pickers hide NonRenseigne, None shows the empty text).
        None = Unknown,
        NonRenseigne = Unknown,
    }
}
