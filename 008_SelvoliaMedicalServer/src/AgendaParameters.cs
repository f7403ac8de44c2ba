/*
 * Describes which agenda days a request covers. AgendaParameters holds a list of AgendaUpdate
 * entries and a flag, and Default covers today and tomorrow. AgendaUpdate is also mapped to the
 * SQLite table AgendaUpdate, keyed by a Guid that the day constructor draws fresh each time.
 */
using System.Collections.Generic;
using SQLite;
using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.Server
{
    public class AgendaParameters
    {
		public AgendaParameters()
		{
			Dates = new List<AgendaUpdate>();
		}
        public List<AgendaUpdate> Dates { get; set; }
        public bool OnlyPatientRdv { get; set; }

        public static AgendaParameters Default
        {
            get
            {
                var result = new AgendaParameters();
                result.Dates = new List<AgendaUpdate>();
                result.Dates.Add(new AgendaUpdate(DateTime.Today.Date));
                result.Dates.Add(new AgendaUpdate(DateTime.Today.AddDays(1).Date));
                return result;
            }
        }

		/// <summary>
		/// Equals DateTime.MinValue, the date 1 January of year 1.
		/// </summary>
		public static DateTime AllUnvalidatedRdvs = new DateTime(1, 1, 1);		
    }

    [SQLite.Table("AgendaUpdate")]
    public class AgendaUpdate: IItem, IItemId<Guid>
    {
        [SQLite.PrimaryKey]
        public Guid Id { get; set; }
        public DateTime Day { get; set; }
        public DateTime? Pull { get; set; }
        public bool ForceInclusion { get; set; }

        /// <summary>
        /// sqlite-net uses this constructor to build rows on reads; Id then comes from the stored
        /// column.
        /// </summary>
        public AgendaUpdate() { }

        /// <summary>
        /// Each call draws a new Id, so two updates for the same day are separate rows.
        /// </summary>
        public AgendaUpdate(DateTime _day, DateTime? _pull = null)
        {
            Id = System.Guid.NewGuid();
            Day = _day;
            Pull = _pull;
        }
    }
}
