/*
 * Overwrites every planning-slot setting of the target after the shared identifier, timestamp and
 * machine-name fields. Nothing is checked, so a work-day end earlier than its start is copied
 * unchanged.
 */
namespace Selvolia.Medical.Objects
{
	public static class IPlanningSlotParameterExtensions
	{
		public static void FillPlanningSlotParameter(this IPlanningSlotParameter _from, IPlanningSlotParameter _to)
		{
			IParameterValueWithMachineNameExtensions.FillParameterValueWithMachineName(_from, _to);

			_to.AgendaDayMode = _from.AgendaDayMode;
			_to.WorkDayStart = _from.WorkDayStart;
			_to.WorkDayEnd = _from.WorkDayEnd;
			_to.AgendaTimeSlot = _from.AgendaTimeSlot;
			_to.MorningStart = _from.MorningStart;
			_to.AfternoonStart = _from.AfternoonStart;
			_to.EveningStart = _from.EveningStart;
			_to.ShowArchivedRdv = _from.ShowArchivedRdv;
			_to.AgendaPeriodList = _from.AgendaPeriodList;
		}
	}
}
