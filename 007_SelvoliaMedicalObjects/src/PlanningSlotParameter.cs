/*
 * Agenda settings with defaults: an all-day view, a 7:00 to 21:00 working day and thirty-minute
 * slots. Morning, afternoon and evening start at 0:00, 13:00 and 17:00, archived appointments are
 * hidden, and the period list is a week.
 */
using System;

namespace Selvolia.Medical.Objects
{
	public class PlanningSlotParameter : ParameterValueBase, IPlanningSlotParameter
	{
		private static TimeSpan DefaultWorkDayStart = TimeSpan.FromHours(7);
		private static TimeSpan DefaultWorkDayEnd = TimeSpan.FromHours(21);
		private static eAgendaDayMode DefaultAgendaDayMode = eAgendaDayMode.AllDay;
		private static eAgendaTimeSlot DefaultAgendaTimeSlot = eAgendaTimeSlot.ThirtyMinutes;
		/// <summary>
		/// Nullable backing fields, so the getters return the static defaults whenever a value is
		/// unset.
		/// </summary>
		private eAgendaDayMode? agendaDayMode;
		private TimeSpan workDayStart;
		private TimeSpan workDayEnd;
		private eAgendaTimeSlot? agendaTimeSlot;



		public PlanningSlotParameter()
			: base()
		{
			AgendaDayMode = DefaultAgendaDayMode;
			WorkDayStart = DefaultWorkDayStart;
			WorkDayEnd = DefaultWorkDayEnd;
			MorningStart = new TimeSpan(0, 0, 0);
			AfternoonStart = new TimeSpan(13, 0, 0);
			EveningStart = new TimeSpan(17, 0, 0);
			ShowArchivedRdv = false;
			AgendaPeriodList = eAgendaPeriodList.Week;
			AgendaTimeSlot = DefaultAgendaTimeSlot;
		}



		/// <summary>
		/// A new instance on each read, so changing one result never alters another.
		/// </summary>
		public static PlanningSlotParameter Default
		{
			get
			{
				return new PlanningSlotParameter();
			}
		}
		public eAgendaDayMode AgendaDayMode
		{
			get { return agendaDayMode == null ? DefaultAgendaDayMode : agendaDayMode.Value; }
			set { agendaDayMode = value; }
		}
		public TimeSpan WorkDayStart
		{
			get
			{
				return workDayStart;
			}
			set { workDayStart = value; }
		}
		public TimeSpan WorkDayEnd
		{
			get
			{
				return workDayEnd;
			}
			set { workDayEnd = value; }
		}
		public eAgendaTimeSlot AgendaTimeSlot
		{
			get { return agendaTimeSlot == null ? DefaultAgendaTimeSlot : agendaTimeSlot.Value; }
			set { agendaTimeSlot = value; }
		}
		public TimeSpan MorningStart { get; set; }
		public TimeSpan AfternoonStart { get; set; }
		public TimeSpan EveningStart { get; set; }
		public bool ShowArchivedRdv { get; set; }
		public eAgendaPeriodList AgendaPeriodList { get; set; }



		/// <summary>
		/// Identifies this value as a planning-slot parameter.
		/// </summary>
		public override eParameterType Type
		{
			get { return eParameterType.PlanningSlotParameter; }
		}
	}
}
