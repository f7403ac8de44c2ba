using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Flags; zero means no stage recorded.
    /// </summary>
    [Flags]
    public enum eWoundStage
    {
        Unknown = 0,
        Rougeur = 1,
        Desepidermisation = 2,
        Necrose = 4,
        Fibrine = 8,
        Bourgeonnement = 16,
        Epidermisation = 32,

        // Names used by the app (001): not filled in (the pickers hide NonRenseigne, None shows the empty text).
        None = Unknown,
        NonRenseigne = Unknown,
    }
}
