using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvolia
{    
    /// <summary>
    /// Classe outil sur les dates
    /// </summary>
    public class DateTimeTools
    {
        private DateTimeTools()
        {
        }
        
        /// <summary>
        /// Retourne une date identique à celle en paramètre
        /// </summary>
        /// <param name="_toClone"></param>
        /// <returns></returns>
        public static DateTime Clone(DateTime _toClone)
        {
            return new DateTime(_toClone.Ticks);
        }

        /// <summary>
        /// Retourne le nombre de mois complet entre les deux dates
        /// </summary>
        /// <param name="_startDate"></param>
        /// <param name="_endDate"></param>
        /// <returns></returns>
        public static int GetFullMonthBetweenDates(DateTime _startDate, DateTime _endDate)
        {
            // A start that is not the 1st moves on to the next month, so a partial first month is
            // not counted.
            if (_startDate.Day != 1)
                _startDate = new DateTime(_startDate.Year, _startDate.Month, 1).AddMonths(1);

            // An end before the last day of its month moves back to the end of the previous month.
            // For example 15/01 to 20/04 becomes 01/02 to 31/03, which gives 2.
            if (_endDate.Day != DateTime.DaysInMonth(_endDate.Year, _endDate.Month))
                _endDate = new DateTime(_endDate.Year, _endDate.Month, 1).AddDays(-1);

            // This can be zero or negative when no whole month lies between the dates.
            return 12 * (_endDate.Year - _startDate.Year) + _endDate.Month - _startDate.Month + 1;
        }

        public static DateTime MaxDate(DateTime _date1, DateTime _date2)
        {
            return _date1.CompareTo(_date2) > 0 ? _date1 : _date2;
        }

        public static DateTime MinDate(DateTime _date1, DateTime _date2)
        {
            return _date1.CompareTo(_date2) < 0 ? _date1 : _date2;
        }

        public static string GetMonthName(int month)
        {
            // Throws IndexOutOfRangeException, not ArgumentOutOfRangeException, for a month
            // outside 1 to 12.
            if (month < 1 || month > 12)
                throw new IndexOutOfRangeException("Le numéro de mois doit être comprit entre 1 et 12");
            return CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[month - 1];
        }

        public static int GetMonthIndex(string _month)
        {
            if (_month == null)
                throw new ArgumentNullException("_month");
            // The comparison uses upper case, so case and surrounding spaces are ignored, but
            // accents must match the current culture's month names.
            _month = _month.Trim().ToUpper();
            string[] months = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames;
            // MonthNames has a 13th empty entry, so an empty or blank input matches it and returns
            // 13.
            for (int i = 0; i < months.Length; i++)
                if (_month == months[i].ToUpper())
                    return i + 1;
            return -1;
        }

        public static DateTime BuildDate(int _year, string _month, int _day)
        {
            return BuildDate(_year, _month, _day, false);
        }

        public static DateTime BuildDate(int _year, string _month, int _day, bool _dayTesting)
        {
            int m = GetMonthIndex(_month);
            if (m == -1)
                throw new ArgumentException(string.Format("Impossible de retrouver le numéro de mois à partir de \"{0}\"",_month));
            // Clamping lets a day such as 31 fall back to the last valid day, for example 28 in a
            // non-leap February; without it, an out-of-range day throws.
            if (_dayTesting)
                _day = Math.Min(_day, DateTime.DaysInMonth(_year, m));
            return new DateTime(_year, m, _day);
        }

        public static int GetWeekOfYear(DateTime _date, DayOfWeek _firstDayOfWeek)
        {
            // Always uses the fr-FR week rule, whatever the current culture; only the first day of
            // the week comes from the caller.
            CultureInfo frCI = new CultureInfo("fr-FR");
            Calendar calendar = frCI.Calendar;
            CalendarWeekRule calendarWeekRule = frCI.DateTimeFormat.CalendarWeekRule;

            return calendar.GetWeekOfYear(_date, calendarWeekRule, _firstDayOfWeek);
        }

        public static TimeRange GetPeriodForWeek(int _year, DayOfWeek _firstDayOfWeek, int _weekIndex)
        {
            if (_weekIndex < 1 || _weekIndex > 53)
                throw new ArgumentOutOfRangeException("_weekIndex doit être comprit entre 1 et 53");

            // Week 1 starts the search on 1 January. Other weeks start a week before the expected
            // position so that a partial first week cannot make the search skip past the target.
            DateTime firstDate = new DateTime(_year, 1, 1);
            if (_weekIndex != 1)
                firstDate = new DateTime(_year, 1, 1).AddDays(7 * (_weekIndex - 2));

            // Steps day by day until the week number matches; leaving the year means that week
            // index does not exist for that year.
            while (GetWeekOfYear(firstDate, _firstDayOfWeek) != _weekIndex)
            {
                firstDate = firstDate.AddDays(1);
                if (firstDate.Year != _year)
                    throw new NotImplementedException("PB ALGO");
            }
            
            // Week 1 starting on 1 January may be partial, so it ends on the day before the first
            // full week begins.
            if (firstDate == new DateTime(_year, 1, 1))
                return new TimeRange(firstDate, GetFirstMatchDay(firstDate.AddDays(1), _firstDayOfWeek).AddDays(-1));
            
            if (firstDate.AddDays(6).Year == _year)
                return new TimeRange(firstDate, firstDate.AddDays(6));
            
            // The last week is cut off at 31 December.
            return new TimeRange(firstDate, new DateTime(_year, 12, 31));
        }

        /// <summary>
        /// Copies each word token of the output format from the position where the same token
        /// appears in the input format. For example, "dd/MM/yyyy" to "yyyy-MM" on "05/03/2020"
        /// gives "2020-03".
        /// </summary>
        public static string Format(string _date, string _inFormat, string _outFormat)
        {
            var matches = Regex.Matches(_outFormat, @"[\w]+");
            StringBuilder str = new StringBuilder();
            int index = 0;

            // Copies the literal separators between tokens. This works only while each token has
            // the same length as its text in the date, because str.Length is used as the position
            // in the output format.
            var closeAction = new Action<Match>(m =>
            {
                if (m == null)
                    str.Append(_outFormat.Substring(str.Length, _outFormat.Length - str.Length));
                else if (m.Index > str.Length)
                    str.Append(_outFormat.Substring(str.Length, m.Index - str.Length));
            });

            foreach (Match match in matches)
            {
                string fmtPart = match.Value;
                // IndexOf takes the first occurrence, so a token that is contained in an earlier
                // token of the input format, such as "M" inside "MM", is read from the wrong
                // place.
                index = _inFormat.IndexOf(fmtPart);
                if (index < 0)
                    throw new InvalidOperationException("Impossible de trouver l'expression « " + fmtPart +" » dans fe format d'entré « " + _inFormat + " »");
                closeAction(match);
                str.Append(_date.Substring(index, match.Length));
            }
            closeAction(null);
            return str.ToString();
        }

        /// <summary>
        /// Retounre l'age 
        /// </summary>
        /// <param name="_date"></param>
        /// <returns></returns>
        public static int ComputeAge(DateTime _date)
        {
            return ComputeAge(_date, DateTime.Today);
        }

        /// <summary>
        /// Retounre l'age 
        /// </summary>
        /// <param name="_date"></param>
        /// <returns></returns>
        public static int ComputeAge(DateTime _date, DateTime _ref)
        {
            // Same-year dates return 0 straight away, even when the reference comes before the
            // date.
            int diffYear = _ref.Year - _date.Year;
            if (diffYear == 0) return 0;

            // The year counts only once the anniversary has been reached; for a birth on
            // 12/05/2000, the age is 19 on 11/05/2020 and 20 on 12/05/2020.
            return diffYear - ((_date.Month < _ref.Month || (_date.Month == _ref.Month && _date.Day <= _ref.Day)) ? 0 : 1);
        }

        /// <summary>        
        /// Retourne le premier jour de la semaine match ( après le _start si le _dayOfWeek est complet
        /// </summary>
        /// <param name="_start"></param>
        /// <param name="_dayOfWeek"></param>
        /// <returns></returns>
        public static DateTime GetFirstMatchDay(DateTime _start, DayOfWeek _dayOfWeek)
        {
            // Returns _start itself when it already matches; otherwise the next matching day
            // within 6 days.
            while (_start.DayOfWeek != _dayOfWeek)
                _start = _start.AddDays(1);
            
            return _start;
        }

        /// <summary>
        /// Retourne une date ayant le même jour de la semaine le numero et le mois qu'une date mais renvoyé _yearCount année en arriere
        /// </summary>
        /// <param name="_ref"></param>
        /// <param name="_yearCount"></param>
        /// <returns></returns>
        public static DateTime GetPrevYearEquivalentDay(DateTime _ref, int _yearCount)
        {
            // Going back N years moves the weekday back by roughly one day per year, so adding N
            // days brings it close; one more day makes up for a leap day.
            DateTime newdate = _ref.AddYears(-_yearCount).AddDays(_yearCount);
            if (newdate.DayOfWeek != _ref.DayOfWeek)
                newdate = newdate.AddDays(1);
            // More than one leap year within the span can leave the weekday still different, which
            // throws.
            if (newdate.DayOfWeek != _ref.DayOfWeek)
                throw new InvalidOperationException();
            
            return newdate;
        }

        public static DateTime GetNumDayOfWeekInMonth(int _num, DayOfWeek _dayOfWeek, int _month, int _year)
        {
            // Counting starts at 1; for example 2 and Sunday give the second Sunday of the month.
            if (_num <= 0)
                throw new ArgumentException(string.Format("_num ne peut pas être inférieur ou égale à zero : {0}", _num));

            int count = 0;
            for (DateTime day = new DateTime(_year, _month, 1); 
                day <= new DateTime(_year, _month, DateTime.DaysInMonth(_year, _month));
                day = day.AddDays(1))
            {
                if (day.DayOfWeek == _dayOfWeek)
                    count++;

                if (count == _num)
                    return day;
            }

            // Reached when the month has fewer such weekdays than _num, for example a fifth
            // Monday.
            throw new InvalidOperationException(string.Format("Le jour {0} ème {1} jour de {2}/{3} n'a pas été trouvé !", _num, _dayOfWeek, _month, _year));
        }

        /// <summary>
        /// Converti une date Sesam en date .NET
        /// </summary>
        /// <param name="_sesamBirthday"></param>
        /// <returns></returns>
        public static DateTime ConvertSVDateToDate(string _sesamBirthday)
        {
            // Blank input and the empty "/  /" value both map to DateTime.MinValue and do not
            // throw.
            if (_sesamBirthday.IsNullOrWhiteSpace() || _sesamBirthday == "/  /")
                return DateTime.MinValue;

            Regex regex = new Regex(@"(?<Day>[0-9]{2})/(?<Month>[0-9]{2})/(?<Year>[0-9]{4})");
            Match m = regex.Match(_sesamBirthday);
            if (!m.Success)
                throw new ArgumentException(
                    string.Format("_sesamBirthday doit être de la forme dd/MM/yyyy.\r\nLa date {0} n'a pas le bon format", _sesamBirthday));

            int year = int.Parse(m.Groups["Year"].Value);
            // The month is clamped to 1–12 and the day to the length of that month, so 31/02
            // becomes the last day of February and no exception is raised.
            int month = Math.Max(Math.Min(int.Parse(m.Groups["Month"].Value), 12), 1);
            int day = Math.Max(Math.Min(int.Parse(m.Groups["Day"].Value), DateTime.DaysInMonth(year, month)), 1);

            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Retourne vrai si une date est entre deux autres
        /// </summary>
        /// <param name="_ref"></param>
        /// <param name="_begin"></param>
        /// <param name="_end"></param>
        /// <returns></returns>
        public static bool IsBetween(DateTime _ref, DateTime? _begin, DateTime? _end)
        {
            // A missing bound is open, and the comparison only looks at calendar days, with both
            // bounds included.
            if (!_begin.HasValue && !_end.HasValue)
                return true;
            if (!_begin.HasValue)
                return _ref.Date <= _end.Value.Date;
            if (!_end.HasValue)
                return _ref.Date >= _begin.Value.Date;

            return _ref.Date <= _end.Value.Date && _ref.Date >= _begin.Value.Date;
        }

        public static string ToShortDateTime(DateTime _date)
        {
            return _date.ToString("dd/MM/yyyy HH:mm");
        }
        
        public static bool IsMinOrEmptyJsDate(DateTime _date)
        {
            // default(DateTime) is DateTime.MinValue, so either kind of empty date counts as
            // empty.
            return _date == default(DateTime) || _date == DateTimeDefaultValue.JavaScriptEmptyDate;
        }

        //----------------------------------------------------------------------------------------------------
        public class SpecialDates
        {
            /// <summary>
            /// Retourn la date du dimanche de Paques
            /// </summary>
            /// <param name="_year"></param>
            /// <returns></returns>
            public static DateTime GetDimanchePaquesDate(int _year)
            {

                // Gregorian computus using integer division at each step; j counts days from 1
                // March, and values above 31 roll into April.
                int G = _year % 19;
                int C = _year / 100;
                int H = (C - C / 4 - (8 * C + 13) / 25 + 19 * G + 15) % 30;
                // The correction for H = 28 or 29 keeps Easter from falling after 25 April.
                int I = H - (H / 28) * (1 - (H / 28) * (29 / (H + 1)) * ((21 - G) / 11));
                int J = (_year + _year / 4 + I + 2 - C + C / 4) % 7;
                int L = I - J;
                int j = L + 28;
                if (j > 31)
                    return new DateTime(_year, 4, j - 31);
                return new DateTime(_year, 3, j);
            }
            
            private static void AssertDimanchePaques(DateTime dimanchePaques)
            {
                // The overloads that take a date accept only a Sunday, so a wrong date is caught
                // before the offset is applied.
                if (dimanchePaques.DayOfWeek != DayOfWeek.Sunday)
                    throw new ArgumentException("La date indiqué ne correspond pas à un dimanche.");
            }
            
            /// <summary>
            /// Retourne la date du lundi de Paques
            /// </summary>
            /// <param name="_year"></param>
            /// <returns></returns>
            public static DateTime GetLundiPaquesDate(int _year)
            {
                return GetLundiPaquesDate(GetDimanchePaquesDate(_year));
            }
            
            /// <summary>
            /// Retourne la date du lundi de Paques
            /// </summary>
            /// <param name="dimanchePaques">La date de dimanche de paques</param>
            /// <returns></returns>
            public static DateTime GetLundiPaquesDate(DateTime dimanchePaques)
            {
                AssertDimanchePaques(dimanchePaques);
                return dimanchePaques.AddDays(1);
            }

            /// <summary>
            /// Retourne la date du vendredi saint
            /// </summary>
            /// <param name="_year"></param>
            /// <returns></returns>
            public static DateTime GetVendrediSaintDate(int _year)
            {
                return GetVendrediSaintDate(GetDimanchePaquesDate(_year));
            }
            
            /// <summary>
            /// Retourne la date du vendredi saint
            /// </summary>
            /// <param name="dimanchePaques">La date du dimanche de paques</param>
            /// <returns></returns>
            public static DateTime GetVendrediSaintDate(DateTime dimanchePaques)
            {
                AssertDimanchePaques(dimanchePaques);
                return dimanchePaques.AddDays(-2);
            }

            /// <summary>
            /// Retourne la date du jeudi de l'ascension catholique
            /// La date d'un jeudi étant 39 jours après le dimanche de Pâques
            /// </summary>
            /// <param name="_year"></param>
            /// <returns></returns>
            public static DateTime GetJeudiAscensionDate(int _year)
            {
                return GetJeudiAscensionDate(GetDimanchePaquesDate(_year));
            }

            /// <summary>
            /// Retourne la date du jeudi de l'ascension catholique
            /// La date d'un jeudi étant 39 jours après le dimanche de Pâques
            /// </summary>
            /// <param name="dimanchePaques">La date du dimanche de paques</param>
            /// <returns></returns>
            public static DateTime GetJeudiAscensionDate(DateTime dimanchePaques)
            {
                AssertDimanchePaques(dimanchePaques);
                // 39 days after Easter Sunday is a Thursday; 50 days after it is Pentecost Monday.
                return dimanchePaques.AddDays(39);
            }

            /// <summary>
            /// Retourne la date du lundi de la pentecote
            /// </summary>
            /// <param name="_year"></param>
            /// <returns></returns>
            public static DateTime GetLundiPentecoteDate(int _year)
            {
                return GetLundiPentecoteDate(GetDimanchePaquesDate(_year));
            }

            /// <summary>
            /// Retourne la date du lundi de la pentecote
            /// </summary>
            /// <param name="dimanchePaques">La date du dimanche de paques</param>
            /// <returns></returns>
            public static DateTime GetLundiPentecoteDate(DateTime dimanchePaques)
            {
                AssertDimanchePaques(dimanchePaques);
                return dimanchePaques.AddDays(50);
            }
        }
        //----------------------------------------------------------------------------------------------------
        public class Holidays
        {
            /// <summary>
            /// Retourne true si la date est un jour férié en France
            /// Lundi de Paques
            /// Jeudi de l'Aascension
            /// Lundi de Pentecote
            /// </summary>
            /// <param name="dateTime"></param>
            /// <returns></returns>
            public static bool IsFranceHolidays(DateTime dateTime)
            {
                // Every Sunday counts as a holiday here as well. Easter is computed three times on
                // each call.
                return 
                    ( dateTime.DayOfWeek == DayOfWeek.Sunday || //Le dimanche
                    ( dateTime.Day == 1 && dateTime.Month == 1 ) || //Le 1/1/N
                    ( dateTime.Day == 1 && dateTime.Month == 5 ) || //Le 1/05
                    ( dateTime.Day == 8 && dateTime.Month == 5 ) || //Le 8/05
                    ( dateTime.Day == 14 && dateTime.Month == 7 ) || //Le 14/07
                    ( dateTime.Day == 15 && dateTime.Month == 8 ) || //Le 15/08
                    ( dateTime.Day == 1 && dateTime.Month == 11 ) || //Le 1/11
                    ( dateTime.Day == 11 && dateTime.Month == 11 ) || //Le 11/11
                    ( dateTime.Day == 25 && dateTime.Month == 12 ) || //Noel
                    SpecialDates.GetLundiPaquesDate(dateTime.Year).Date == dateTime.Date ||
                    SpecialDates.GetJeudiAscensionDate(dateTime.Year).Date == dateTime.Date ||
                    SpecialDates.GetLundiPentecoteDate(dateTime.Year).Date == dateTime.Date) ? true : false;
            }


            /// <summary>
            /// Retourne true si la date est un jour férié en Alsace-Moselle
            /// Lundi de Paques
            /// Jeudi de l'Aascension
            /// Lundi de Pentecote
            /// Vendredi saint
            /// </summary>
            /// <param name="dateTime"></param>
            /// <returns></returns>
            public static bool IsAlsaceHolidays(DateTime dateTime)
            {
                // Adds 26 December and Good Friday to the national list.
                return (IsFranceHolidays(dateTime) ||
                    ( dateTime.Day == 26 && dateTime.Month == 12) ||
                    SpecialDates.GetVendrediSaintDate(dateTime.Year).Date == dateTime.Date) ? true : false;
            }
        }
    }
}
