/*
 * Body zones where a wound sits, numbered 1 to 18 with 0 as unset. Every English alias shares its
 * French zone's value, so stored rows and comparisons cannot tell them apart, e.g. HandRight and
 * MainD are both 11, and ToString may give either name. New zones need numbers past 18 to stay
 * distinct.
 */
namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    public enum eWoundLocation
    {
        Unknown = 0,
        Tete = 1,
        EpauleG = 2,
        EpauleD = 3,
        PoitrineDos = 4,
        AbdomenLombaires = 5,
        BrasG = 6,
        BrasD = 7,
        AvantBrasG = 8,
        AvantBrasD = 9,
        MainG = 10,
        MainD = 11,
        HancheFessier = 12,
        CuisseG = 13,
        CuisseD = 14,
        JambeG = 15,
        JambeD = 16,
        PiedTalonG = 17,
        PiedTalonD = 18,

        // Names used by the app (001): English names of the same zones (Left = G, Right = D).
        None = Unknown,
        Head = Tete,
        ShoulderLeft = EpauleG,
        ShoulderRight = EpauleD,
        Torso = PoitrineDos,
        Abdomen = AbdomenLombaires,
        ArmLeft = BrasG,
        ArmRight = BrasD,
        ForearmLeft = AvantBrasG,
        ForearmRight = AvantBrasD,
        HandLeft = MainG,
        HandRight = MainD,
        Hip = HancheFessier,
        ThighLeft = CuisseG,
        ThighRight = CuisseD,
        LegLeft = JambeG,
        LegRight = JambeD,
        FootLeft = PiedTalonG,
        FootRight = PiedTalonD,
    }
}
