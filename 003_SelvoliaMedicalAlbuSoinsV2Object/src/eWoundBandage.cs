namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Zero means no dressing chosen; used by Wound.IsEmpty.
    /// </summary>
    public enum eWoundBandage
    {
        Unknown = 0,
        Hydrogel = 1,
        IrrigoAbsorbant = 2,
        Alginate = 3,
        Hydrofibre = 4,
        Hydrocolloide = 5,
        Hydrocellulaire = 6,
        Charbon = 7,
        Argent = 8,
        InterfacesTuilesNeutres = 9,

        // Names used by the app (001): not filled in (the pickers hide NonRenseigne, None shows the empty text).
        None = Unknown,
        NonRenseigne = Unknown,
    }
}
