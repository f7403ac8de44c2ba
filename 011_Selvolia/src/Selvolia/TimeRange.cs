using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Selvolia
{
    /// <summary>
    /// Représente une plage de temps
    /// </summary>
    public partial class TimeRange : Range<DateTime>
    {
        /// <summary>
        /// Initialise une plage de date à partir de dates
        /// </summary>
        /// <param name="_times"></param>
        public TimeRange(IEnumerable<DateTime> _times)
        {
            _times.ThrowIfNull("_times");
            // Starting from the opposite extremes means an empty sequence gives Start = MaxValue
            // and End = MinValue, which is the same as Empty.
            DateTime start = DateTime.MaxValue;
            DateTime end = DateTime.MinValue;

            _times.ForEach(d => {
                start = DateTimeTools.MinDate(start, d);
                end = DateTimeTools.MaxDate(end, d);
            });
            Start = start;
            End = end;
        }
        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Retourne une plage vide
        /// </summary>
        public static TimeRange Empty
        {
            // An inverted range acts as the empty marker; Start is after End.
            get { return new TimeRange(DateTime.MaxValue, DateTime.MinValue); }
        }
        //----------------------------------------------------------------------------------------------------
        public TimeRange()
        {
        }

        public TimeRange(DateTime _start, DateTime _end)
            : base(_start, _end)
        {
        }

        public TimeRange(int _year)
            : this(_year, 1)
        {
        }

        /// <summary>
        /// Twelve months from the first day of _firstMonth of _year to the day before the
        /// anniversary.
        /// </summary>
        public TimeRange(int _year, int _firstMonth)
            : this(new DateTime(_year, _firstMonth, 1), new DateTime(_year, _firstMonth, 1).AddYears(1).AddDays(-1))
        {
        }

        public TimeRange(TimeRange _rhs)
        {
            // DateTimeTools.Clone keeps only Ticks, so the Kind of each date is reset to
            // Unspecified.
            this.Start = DateTimeTools.Clone(_rhs.Start);
            this.End = DateTimeTools.Clone(_rhs.End);
        }
        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Retourne une plage de temps intégrant les plages de temps
        /// </summary>
        /// <param name="_ranges"></param>
        /// <returns></returns>
        public static TimeRange GetUnion(IEnumerable<TimeRange> _ranges)
        {
            // The cast relies on the base union returning a TimeRange instance for TimeRange
            // inputs.
            return (TimeRange)Range<DateTime>.GetUnion<DateTime>(new Collections.List<TimeRange>(_ranges).ToArray());
        }
        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Construits des plages contenant les dates indiquées
        /// </summary>
        /// <param name="_dates">Les dates à contenir dans les plages</param>
        /// <returns></returns>
        public static IEnumerable<TimeRange> Build(IEnumerable<DateTime> _dates)
        {
            _dates.ThrowIfNull();

            var ranges = new Collections.List<TimeRange>();
            TimeRange r = null;
            // Dates are sorted and reduced to days, and consecutive days are merged into one
            // range. Duplicates are skipped because End already equals that day. For example 1, 2,
            // 2 and 4 give [1–2] and [4–4].
            _dates.OrderBy(d => d).ForEach(d =>
            {
                if (r != null && r.End.AddDays(1) == d.Date)
                    r.End = d.Date;
                else if (r == null || r.End != d.Date)
                {
                    r = new TimeRange(d.Date, d.Date);
                    ranges.Add(r);
                }
            });

            return ranges;
        }
        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Retourne le nom du mois correspondant à la période
        /// Attention, si ce n'est pas un mois complet alors une exception est levé
        /// </summary>
        /// <value>The month text.</value>
	    public string MonthText
        {
            get
            {
                // Throws unless the range lies within one month and covers it from the 1st to the
                // last day; the time of day is not checked.
                if (this.IsFullMonth)
                    return CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[Start.Month - 1];
                
                throw new Exception("Il ne s'agit pas d'un mois complet. Utiliser la proprété IsFullMonth avant l'appel à MonthText");
            }
        }

        /// <summary>
        /// Retourne le mois correspondant à la période avec l'année
        /// Exemple : Février 2010
        /// </summary>
        public string MonthTextWithYear
        {
            get { return string.Format("{0} {1}", MonthText, Start.Year); }
        }

        /// <summary>
        /// Test si la plage est un mois complet
        /// </summary>
        public bool IsFullMonth
        {
            get { return IsLessOrFullMonth && Start.Day == 1 && End.Day == DateTime.DaysInMonth(End.Year, End.Month); }
        }

        /// <summary>
        /// Test si la plage représente des mois complets
        /// </summary>
        public bool IsFullMonths
        {
            get { return Start.Day == 1 && End.Day == DateTime.DaysInMonth(End.Year, End.Month); }
        }

        /// <summary>
        /// Test si la plage est comprise dans un seul mois
        /// </summary>
        public bool IsLessOrFullMonth
        {
            get { return Start.Year == End.Year && Start.Month == End.Month; }
        }

        /// <summary>
        /// Vérifie si la plage est d'une longueur d'un an
        /// </summary>
        public bool IsOneYear
        {
            get
            {
                if (this.IsEmpty)
                    return false;
                
                // Exactly one year means ending on the day before the anniversary; for example
                // 15/03/2010 to 14/03/2011 qualifies.
                DateTime ended = Start.Date.AddYears(1).AddDays(-1);
                return ended.Equals(End.Date);
            }
        }

        /// <summary>
        /// Est-ce une année complète ?
        /// </summary>
        public bool IsFullYear
        {
            get { return this.IsOneYear && Start.Day == 1; }
        }

        /// <summary>
        /// Est-ce une année du 01/01 au 31/12 ?
        /// </summary>
        public bool Is_01_12_Year
        {
            get { return IsFullYear && Start.Month == 1; }
        }

        /// <summary>
        /// Test si la plage est supèrieure ou égale à un an
        /// </summary>
        public bool IsMoreOneYear
        {
            // This is true for a range that is one year and one day or longer; exactly 01/01 to
            // 31/12 is false here.
            get { return Start.AddYears(1) <= End; }
        }

        /// <summary>
        /// Test si la plage est pour une seule journée
        /// </summary>
        public bool IsOneDay
        {
            get { return Start.Year == End.Year && Start.Month == End.Month && Start.Day == End.Day; }
        }

        /// <summary>
        /// Test si la plage est complete pour un jour
        /// </summary>
        public bool IsFullDay
        {
            get
            {
                return IsOneDay &&
                    Start.Hour == 0 &&
                    End.Hour == 23 &&
                    Start.Minute == 0 &&
                    End.Minute == 59 &&
                    Start.Second == 0 &&
                    End.Second == 59;
            }
        }

        /// <summary>
        /// Informe si les dates Start et End sont de la même année
        /// </summary>
        public bool IsSameYear
        {
            get { return Start.Year == End.Year; }
        }

        /// <summary>
        /// Retourne une description de la periode
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Du {0} au {1}", Start.ToString("ddd dd/MM/yy"), End.ToString("ddd dd/MM/yy"));
        }

        /// <summary>
        /// Retourne une description de la periode
        /// </summary>
        /// <returns></returns>
        public string Description
        {
            get
            {
                //Si une année complète
                if (Is_01_12_Year)
                    return string.Format("Année {0}", Start.Year);
                
                if (IsFullMonth)
                    return MonthTextWithYear;
                
                if (IsOneDay)
                    return Start.ToString("dddd dd/MM/yy");

                return this.ToString();
            }
        }

        /// <summary>
        /// Retourne une description courte de la periode.
        /// Utilisé par exemple pour les echelles de temps d'un planning 'Daily'
        /// </summary>
        /// <returns></returns>
        public string ShortDescription
        {
            get
            {
                return IsFullMonth ? Start.ToString("MM/yy"): Description;
            }
        }
        
        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Retourne tous les mois contenus entre les deux dates
        /// </summary>
        /// <returns></returns>
        public Selvolia.Collections.List<TimeRange> GetMonths()
        {
            var ret = new Selvolia.Collections.List<TimeRange>();

            // Each piece runs from i to the end of i's month, and the last piece is cut off at
            // End. Start and End keep their times of day, but the end of each month piece is set
            // to midnight.
            DateTime i = Start;
            while (i <= End)
            {
                var m = new DateTime(i.Year, i.Month, DateTime.DaysInMonth(i.Year, i.Month));
                if (m >= End)
                {
                    m = End;
                    ret.Add(new TimeRange(i, m));
                }
                else
                {
                    ret.Add(new TimeRange(i, m));
                    i = new DateTime(i.Year, i.Month, 1);
                }
                //Go to next month
                i = i.AddDays(-i.Day + 1).AddMonths(1);
            }

            return ret;
        }

        /// <summary>
        /// Retourne tous les jours de la plage
        /// </summary>
        /// <returns></returns>
        public Selvolia.Collections.List<TimeRange> GetDays()
        {
            var ret = new Selvolia.Collections.List<TimeRange>();

            DateTime i = Start;
            while (i <= End)
            {
                // Each day covers 00:00:00 to 23:59:59. A Start with a time after End's time on
                // the last day drops that last day from the list.
                ret.Add(new TimeRange(new DateTime(i.Year, i.Month, i.Day, 0, 0, 0), new DateTime(i.Year, i.Month, i.Day, 23, 59, 59)));
                i = i.AddDays(1);
            }

            return ret;
        }

        /// <summary>
        /// Retourne le nombre de jours de la plage
        /// </summary>
        /// <returns></returns>
        public int GetDaysCount()
        {
            return GetDays().Count;
        }

        /// <summary>
        /// Retourne toutes les parties de semaine de la plage.
        /// Si il s'agit d'une plage qui débute un samedi pour une "First day of week" en lundi,
        /// alors deux plages seront retourné, 
        /// * une contenant le samedi et le dimanche
        /// * une seconde commençant le lundi
        /// </summary>
        /// <returns></returns>
        public Selvolia.Collections.List<TimeRange> GetWeeks(WeekScaleInfo _info)
        {
            return GetWeeks(_info.FirstDayOfWeek, _info.IncludeFirstDays);
        }

        /// <summary>
        /// Retourne toutes les parties de semaine de la plage.
        /// Si il s'agit d'une plage qui débute un samedi pour une "First day of week" en lundi,
        /// alors deux plages seront retourné, 
        /// * une contenant le samedi et le dimanche
        /// * une seconde commençant le lundi
        /// </summary>
        /// <returns></returns>
        public Selvolia.Collections.List<TimeRange> GetWeeks(DayOfWeek _firstDayOfWeek, bool _includeFirstDays)
        {
            var ret = new Selvolia.Collections.List<TimeRange>();
           
            DateTime beginWeek = Start;
            DateTime i = Start;
            while (i <= End)
            {
                // A piece is closed on the day before the first day of the week, or on End.
                if (i.AddDays(1).DayOfWeek == _firstDayOfWeek)
                {
                    ret.Add(new TimeRange(beginWeek, i));
                    beginWeek = i.AddDays(1);
                }
                else
                    if (i.AddDays(1) > End)
                        ret.Add(new TimeRange(beginWeek, i)); 
                i = i.AddDays(1);
            }
            // When requested, a partial first week that falls in week 1 of the year is merged into
            // the next piece; ret[0] after RemoveAt is the former second piece.
            if (_includeFirstDays && ret.Count > 1 && ret[0].Start.DayOfWeek != _firstDayOfWeek && DateTimeTools.GetWeekOfYear(ret[0].Start, _firstDayOfWeek) == 1)
            {
                var date = ret[0].Start;
                ret.RemoveAt(0);
                ret[0].Start = date;
            }
            return ret;
        }

        /// <summary>
        /// Retourne la clef de regroupement pour les echelles de temps utilisant  la propriété IncludeDayEvent
        /// </summary>
        /// <param name="_scale"></param>
        /// <returns></returns>
        public string GetUniqueKeyForScaleTime(eScaleTime _scale, ScaleTimeFormats _formats)
        {
            switch (_scale)
            {
                case eScaleTime.Day:
                    // A single-month range only needs the day; ranges over a year need the year as
                    // well, so their keys stay unique.
                    if (IsLessOrFullMonth && GetMonths().Count == 1)
                        return _formats.Day;
                    else if (IsMoreOneYear)
                        return _formats.DayMonthYear;
                    else
                        return _formats.DayMonth;
                case eScaleTime.Month:
                    return IsMoreOneYear ? _formats.MonthYear : _formats.Month;
                case eScaleTime.Year:
                    return _formats.Year;
                case eScaleTime.Week:
                default:
                    // Week keys are not supported and throw for this scale.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Retourne la clef de regroupement pour les echelles de temps utilisant  la propriété IncludeDayEvent
        /// </summary>
        /// <param name="_scale"></param>
        /// <returns></returns>
        public string GetUniqueKeyForScaleTime(eScaleTime _scale)
        {
            return GetUniqueKeyForScaleTime(_scale, new ScaleTimeFormats());
        }

        /// <summary>
        /// Retourne des plages de temps une, deux ou trois années precedante supèrieure à la plage en cours.
        /// Si _matchDay est a true, ans ce cas on retourne une plage qui commence par une date équivalente par rapport au premier element de la plage en cours,
        /// par exemple, une plage du 1/07/2009 au 10/07/2009 aura une plage de retour du 2/07/2008 au 10/07/2008
        /// Si _matchDay est a false, on retour la plage en cours soustrait de _yearCount années
        /// </summary>
        /// <param name="_matchDay"></param>
        /// <returns></returns>
        public TimeRange GetPreviousYearPeriod(bool _matchDay, int _yearCount)
        {
            if (_matchDay)
            {
                DateTime start = DateTimeTools.GetPrevYearEquivalentDay(Start, _yearCount);
                // The length in days is kept and only the start is shifted to the same weekday;
                // GetPrevYearEquivalentDay can throw.
                return new TimeRange(start, start.AddDays(GetDaysCount() - 1));
            }
            return new TimeRange(Start.AddYears(-_yearCount), End.AddYears(-_yearCount));
        }

        /// <summary>
        /// Regroupe une plage de date en la faisant commencer en début de mois et en finissant en fin de mois
        /// </summary>
        public void ExtendToFullMonths()
        {
            if (!this.IsEmpty)
            {
                if (Start.Day != 1 || Start.Hour != 0 || Start.Minute != 0 || Start.Second != 0)
                    Start = new DateTime(Start.Year, Start.Month, 1);
                if (End.Day != DateTime.DaysInMonth(End.Year, End.Month) || End.Hour != 23 || End.Minute != 59 || End.Second != 59)
                    End = new DateTime(End.Year, End.Month, DateTime.DaysInMonth(End.Year, End.Month), 23, 59, 59);
            }
        }
        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Test si une date est incluse dans la période
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public override bool Contains(DateTime _value)
        {
            DateTime end = _value;

            // An end on the last day of DateTimeDefaultValue.Max means no upper limit. An end at
            // 23:59:59 includes that last second; any other end includes the whole following day
            // after End.
            if (End.Year == DateTimeDefaultValue.Max.Year && End.Month == DateTimeDefaultValue.Max.Month && End.Day == DateTimeDefaultValue.Max.Day)
                end = DateTime.MaxValue;
            else if (End.Hour == DateTimeDefaultValue.Max.Hour && End.Minute == DateTimeDefaultValue.Max.Minute && End.Second == DateTimeDefaultValue.Max.Second)
                end = End.AddSeconds(1);
            else
                end = End.AddDays(1);

            return Start <= _value && _value < end;
        }

        /// <summary>
        /// Test si une date est comprise entre le début (inclus) et la fin (exclue) de la période
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public bool ContainsExact(DateTime _value)
        {
            // Unlike Contains, End itself is excluded.
            return Start <= _value && _value < End; 
        }
    }
}
