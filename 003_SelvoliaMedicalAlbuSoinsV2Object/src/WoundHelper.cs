/*
 * Turns a wound location into an event label, such as "Plaie (Dos)", or just "Plaie" when the
 * location is Unknown.
 */
namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public static class WoundHelper
	{
		public static string ToEventText(this eWoundLocation _location, bool locationFront)
		{
			return $"Plaie{(_location != eWoundLocation.Unknown ? " (" + eWoundLocationHelper.ToText(_location, locationFront) + ")" : "")}";
		}
	}
}
