/*
 * Each agenda time-slot option is converted to its length in minutes, and unlisted options throw.
 */
namespace Selvolia.Medical.Objects
{
	public static class eAgendaTimeSlotExtensions
	{
		public static byte ToMinutes(this eAgendaTimeSlot _this)
		{
			switch (_this)
			{
				case eAgendaTimeSlot.TwentyMinutes:
					return 20;
				case eAgendaTimeSlot.FifteenMinutes:
					return 15;
				case eAgendaTimeSlot.ThirtyMinutes:
					return 30;
				default:
					throw new InvalidEnumException<eAgendaTimeSlot>(_this);
			}
		}
	}
}
