/*
 * Per-machine planning settings that add to the parameter id, sync timestamp and machine name: day
 * mode, work-day bounds, slot length, period start times, archived-appointment visibility and
 * day-or-week view.
 */
using Selvolia.Medical;
using System;


namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface pour les paramètres du planning
	/// </summary>
	public interface IPlanningSlotParameter : IParameterValueWithMachineName
	{
		eAgendaDayMode AgendaDayMode { get; set; }

		TimeSpan WorkDayStart { get; set; }

		TimeSpan WorkDayEnd { get; set; }

		eAgendaTimeSlot AgendaTimeSlot { get; set; }

		TimeSpan MorningStart { get; set; }

		TimeSpan AfternoonStart { get; set; }

		TimeSpan EveningStart { get; set; }

		bool ShowArchivedRdv { get; set; }

		eAgendaPeriodList AgendaPeriodList { get; set; }
	}
}
