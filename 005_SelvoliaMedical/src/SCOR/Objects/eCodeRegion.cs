/*
 * Lists regions as short-backed enum members, each tagged with a display name through
 * DescriptionAttribute. The numbers are explicit stored codes, not positions, so the members read
 * alphabetically while their values jump between 1 and 94.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SCOR.Objects
{
	/// <summary>
	/// No member is 0, so default(eCodeRegion), an unset field or a cast of 0 gives a value with no
	/// name and no description. Any other unlisted short cast to this type behaves the same way.
	/// </summary>
	public enum eCodeRegion : short
	{
        [Description("Alsace")]
        Alsace = 42,
        [Description("Aquitaine")]
        Aquitaine = 72,
        [Description("Auvergne")]
        Auvergne = 83,
        [Description("Basse-Normandie")]
        BasseNormandie = 25,
        [Description("Bourgogne")]
        Bourgogne = 26,
        [Description("Bretagne")]
        Bretagne = 53,
        [Description("Centre")]
        Centre = 24,
        [Description("Champagne-Ardenne")]
        ChampagneArdenne = 21,
        [Description("Corse")]
        Corse = 94,
        [Description("Franche-Comté")]
        FrancheComte = 43,
        [Description("Guadeloupe")]
        Guadeloupe = 1,
        [Description("Guyane")]
        Guyane = 3,
        [Description("Haute-Normandie")]
        HauteNormandie = 23,
        [Description("Île-de-France")]
        IledeFrance = 11,
        [Description("La Réunion")]
        LaReunion = 4,
        [Description("Languedoc-Roussillon")]
        LanguedocRoussillon = 91,
        [Description("Limousin")]
        Limousin = 74,
        [Description("Lorraine")]
        Lorraine = 41,
        [Description("Martinique")]
        Martinique = 2,
        [Description("Mayotte")]
        Mayotte = 6,
        [Description("Midi-Pyrénées")]
        MidiPyrenees = 73,
        [Description("Nord-Pas-de-Calais")]
        NordPasdeCalais = 31,
        [Description("Pays de la Loire")]
        PaysdelaLoire = 52,
        [Description("Picardie")]
        Picardie = 22,
        [Description("Poitou-Charentes")]
        PoitouCharentes = 54,
        [Description("Provence-Alpes-Côte d'Azur")]
        ProvenceAlpesCoteDAzur = 93,
        [Description("Rhône-Alpes")]
        RhoneAlpes = 82
    }
}
