using System;

namespace Selvolia
{
    /// <summary>
    /// Informations nécessaires pour gérer les échelles de temps en semaine
    /// </summary>
    public class WeekScaleInfo
    {
        public WeekScaleInfo()
            : this(DayOfWeek.Sunday, false)
        {
        }

        public WeekScaleInfo(DayOfWeek _firstDayOfWeek, bool _includeFirstDays)
        {
            this.FirstDayOfWeek = _firstDayOfWeek;
            this.IncludeFirstDays = _includeFirstDays;
        }
    
        /// <summary>
        /// Retourne le premier jour de la semaine
        /// </summary>
        public DayOfWeek FirstDayOfWeek { get; set; }

        /// <summary>
        /// Indique s'il y a une semaine interne aux calculs pour les premieres dates ne figurant pas 
        /// dans la première semaine theorique
        /// </summary>
        public bool IncludeFirstDays { get; set; }

        /// <summary>
        /// Retourne le numéro de semaine en tenant compte des informations sur la semaine.
        /// </summary>
        /// <param name="_period"></param>
        /// <returns></returns>
        public int GetWeekOfYear(TimeRange _period)
        {
            return GetWeekOfYear(_period.Start);
        }

        /// <summary>
        /// Retourne le numéro de semaine en tenant compte des informations sur la semaine.
        /// </summary>
        /// <param name="_date"></param>
        /// <returns></returns>
        public int GetWeekOfYear(DateTime _date)
        {
            int week = DateTimeTools.GetWeekOfYear(_date, FirstDayOfWeek);
            if (!IncludeFirstDays)
                return week;
            // When 1 January starts a week, week 1 is already complete and no shift is needed.
            if (new DateTime(_date.Year, 1, 1).DayOfWeek == FirstDayOfWeek)
                return week;
            // Otherwise the partial first week is merged into the next one, so weeks 1 and 2 both
            // give 1 and later weeks move down by one.
            return week <= 2 ? 1 : week - 1;
        }

        /// <summary>
        /// Retourne la periode de la semaine en tenant compte des informations sur la semaine
        /// </summary>
        /// <param name="_year"></param>
        /// <param name="_weekIndex"></param>
        /// <returns></returns>
        public TimeRange GetPeriodForWeek(int _year, int _weekIndex)
        {
            TimeRange period = DateTimeTools.GetPeriodForWeek(_year, FirstDayOfWeek, _weekIndex);
            if (!IncludeFirstDays || FirstDayOfWeek == new DateTime(_year, 1, 1).DayOfWeek)
                return period;
            // Week 1 takes in the following week, matching the week numbering above.
            if (_weekIndex == 1)
                return new TimeRange(period.Start, period.End.AddDays(7));
            period = new TimeRange(period.Start.AddDays(7), period.End.AddDays(7));
            // Because every later week is shifted by one, the last one is cut off at 31 December.
            if (period.End.Year != _year)
                period.End = new DateTime(_year, 12, 31);
            return period;
        }

        /// <summary>
        /// Retourne le premier jour de semaine puis les 6 jours suivants comme "DayOfWeek"
        /// </summary>
        /// <returns></returns>
        public DayOfWeek [] GetDays()
        {
            var list = new System.Collections.Generic.List<DayOfWeek>();
            // Starts from DateTime.MinValue, a Monday, and moves forward until the first day of
            // the week.
            DateTime d = new DateTime();
            while (d.DayOfWeek != FirstDayOfWeek)
                d = d.AddDays(1);
            for (int i = 0; i < 7; i++)
            {
                list.Add(d.DayOfWeek);
                d = d.AddDays(1);
            }

            return list.ToArray();
        }
    }
}
