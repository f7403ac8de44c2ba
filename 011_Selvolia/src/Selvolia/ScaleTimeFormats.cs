namespace Selvolia
{
    /// <summary>
    /// Class contenant les masques de formatage radical pour l'utilisation
    /// de formatage sur les echelles du temps
    /// </summary>
    public class ScaleTimeFormats
    {
        string day;
        string dayMonth;
        string dayMonthYear;
        string month;
        string monthYear;
        string year;

        /// <summary>
        /// Default masks; the fields are settable, so callers can replace each one.
        /// </summary>
        public ScaleTimeFormats()
        {
            day = "dd";
            month = "MMMM";
            year = "yyyy";
            dayMonth = "dd/MM";
            dayMonthYear = "dd/MM/yy";
            monthYear = "MM/yy";
        }

        public string Day
        {
            get { return day; }
            set { day = value; }
        }

        /// <summary>
        /// formatage par mois uniquement
        /// </summary>
        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        public string Year
        {
            get { return year; }
            set { year = value; }
        }

        /// <summary>
        /// formatage par jour et par mois
        /// </summary>
        public string DayMonth
        {
            get { return dayMonth; }
            set { dayMonth = value; }
        }

        /// <summary>
        /// formatage par jour, par mois et par annee
        /// </summary>
        public string DayMonthYear
        {
            get { return dayMonthYear; }
            set { dayMonthYear = value; }
        }

        /// <summary>
        /// formatage par mois et par annee
        /// </summary>
        public string MonthYear
        {
            get { return monthYear; }
            set { monthYear = value; }
        }
    }
}
