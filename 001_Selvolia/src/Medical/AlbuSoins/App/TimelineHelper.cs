/*
 * Turns a patient's events into timeline rows. BuildItems either queries the database with
 * optional date and memo filters, newest first, or takes a caller-supplied list as given, then
 * hands the list to ConvertEvents. ConvertEvents walks the events in order and inserts a dated
 * section row each time the calendar day changes. It passes each event to ConvertEventInternal,
 * which resolves the author name, builds the row class matching the event type and applies the
 * swipe and sequence flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class TimelineHelper
	{
        public static IEnumerable<TimelineItem> BuildItems(Guid _patientId, Dictionary<Guid, Constante> _constantes, Dictionary<Guid, Auteur> _auteurs, Dictionary<Guid, Traitement> _traitements, Action<MemoTimelineItem> _refreshItemAction, bool _includeMemo, DateTime? _minDate = null, DateTime? _maxDate = null, bool _disableSwipe = false, bool _modeSequence = false, bool _withSection = true, IEnumerable<Evenement> _events = null)
        {
            List<Evenement> allEvents = new List<Evenement>();

            // Supplied events skip the date and memo filters and keep the caller's order, so the
            // caller must sort them newest first to get one section per day.
            if (_events == null)
            {
                // Starts from an always-true predicate so each optional condition can be appended
                // with AndAlso. With no bounds and memos included, every event of the patient
                // matches. Both date bounds are inclusive.
                Expression<Func<Evenement, bool>> predicate = e => true;
                if (_minDate.HasValue)
                    predicate = predicate.AndAlso(e => e.DateCreation >= _minDate);
                if (_maxDate.HasValue)
                    predicate = predicate.AndAlso(e => e.DateCreation <= _maxDate);
                if (!_includeMemo)
                    predicate = predicate.AndAlso(e => e.Type != eEvenementType.Memo);

                // Sorting newest first matters because ConvertEvents opens a new section only when
                // an event's day differs from the previous event's day.
                allEvents = Factory.Singleton.DatabaseManager.GetEvenements(_patientId, predicate, false).OrderByDescending(e => e.DateCreation).ToList();
            }
            else
                allEvents = _events.ToList();

            // highlightBackground is fixed to false on this path.
            return ConvertEvents(allEvents, _constantes, _auteurs, _traitements, _refreshItemAction, _disableSwipe, false, _modeSequence, _withSection);
        }

        public static List<TimelineItem> ConvertEvents(IEnumerable<Evenement> events, Dictionary<Guid, Constante> constantes, Dictionary<Guid, Auteur> auteurs, Dictionary<Guid, Traitement> traitements, Action<MemoTimelineItem> refreshItemAction, bool disableSwipe = false, bool highlightBackground = false, bool _modeSequence = false, bool _withSection = true)
        {
            string scrollHandleText = null;
            // DateTime.MinValue differs from any event day except MinValue's own, so the first
            // event normally opens a section.
            DateTime dt = DateTime.MinValue;
            // Today and yesterday are read once, so all sections of one call share the same
            // reference day even if the loop crosses midnight.
            DateTime today = DateTime.Today;
            DateTime yesterday = DateTime.Today.AddDays(-1);
            List<TimelineItem> items = new List<TimelineItem>();

            //Add all events sorted by date
            foreach (Evenement evenement in events)
            {
                //Section
                if (_withSection)
                {
                    // Only consecutive events are grouped. For events on day 10 at 14:00 and
                    // 09:00, then day 9, the rows are: section 10, two events, section 9, one
                    // event. Unsorted input can repeat a day's section.
                    if (dt != evenement.DateCreation.Date)
                    {
                        dt = evenement.DateCreation.Date;
                        scrollHandleText = dt.ToString(DateFormat.TimelineSectionShort);
                        // The section date is the last millisecond of the day, so an event at
                        // 14:30 gives 23:59:59.999 that same day. The section therefore compares
                        // later than every event of its day.
                        DateTime dtEnd = dt.AddDays(1).AddMilliseconds(-1);
                        string sectionTitle = "";

                        // dtEnd.Date equals dt, so the label is the French word for today or
                        // yesterday, or otherwise the formatted date.
                        if (dtEnd.Date == today)
                            sectionTitle = "aujourd'hui";
                        else if (dtEnd.Date == yesterday)
                            sectionTitle = "hier";
                        else
                            sectionTitle = dtEnd.ToString(DateFormat.TimelineSection);

                        // This day's scroll handle text goes to every following event row of the
                        // same day. With _withSection false, no section is added and every row
                        // gets a null scroll handle.
                        items.Add(new SectionTimelineItem(sectionTitle, scrollHandleText, dtEnd));
                    }
                }

                //Evenements
                items.Add(ConvertEventInternal(evenement, constantes, auteurs, traitements, refreshItemAction, scrollHandleText, null, disableSwipe, highlightBackground, _modeSequence));
            }

            return items;
        }
        /// <summary>
        /// Builds one timeline row for an event. When _time is null, as it is from ConvertEvents,
        /// the time text comes from the event's own DateCreation.
        /// </summary>
        public static TimelineItem ConvertEventInternal(Evenement _event, Dictionary<Guid, Constante> constantes, Dictionary<Guid, Auteur> _auteurs, Dictionary<Guid, Traitement> _traitements, Action<MemoTimelineItem> _refreshItemAction, string _scrollHandleText, string _time = null, bool _disableSwipe = false , bool _highlightBackground = false, bool _modeSequence = false)
        {
            // The global timeline setting overrides the caller: when swipe is disabled there,
            // every row is built with swipe off.
            if (!Factory.Singleton.Bindings.Timeline.EnableSwipe)
                _disableSwipe = true;

            string auteurName;
            Auteur auteur;
            _auteurs.TryGetValue(_event.AuteurId, out auteur);

            // A missing author does not stop the row. The row is labelled "inconnu", and an error
            // naming the author id and event id is logged.
            if (auteur == null)
            {
                auteurName = "inconnu";
                Factory.Singleton.LogManager.AddError($"L'auteur {_event.AuteurId} de l'évènement {_event.EvenementId} n'est pas présent dans le tableau des auteurs.", null);
            }
            else
                auteurName = _auteurs[_event.AuteurId].FullName;

            string eventUserText = " par " + auteurName;
            // Produces "<time> par <author>". For example, _time "10:00" with author name N gives
            // "10:00 par N".
            eventUserText = (_time ?? _event.DateCreation.ToString(DateFormat.Timeline)) + eventUserText;

            TimelineItem item = null;

            // Event types outside these six cases leave item null.
            switch (_event.Type)
            {
                case eEvenementType.Note:
                    item = new NoteTimelineItem(_event, eventUserText, _scrollHandleText, _disableSwipe, _highlightBackground);
                    break;
                case eEvenementType.Memo:
                    item = new MemoTimelineItem(_event, eventUserText, _scrollHandleText,
                    i =>
                    {
                        // The null-conditional call means a null _refreshItemAction does nothing
                        // when the memo row asks for a refresh.
                        _refreshItemAction?.Invoke(i);
                    }
                    , _disableSwipe, _highlightBackground);
                    break;
                case eEvenementType.Photo:
                    item = new PhotoTimelineItem(_event, eventUserText, _scrollHandleText, _disableSwipe, _highlightBackground);
                    break;
                case eEvenementType.Traitement:
                    Traitement traitement;
                    // EvenementDetailId must hold a value for treatment events. A treatment
                    // missing from the dictionary leaves the row not archived.
                    _traitements.TryGetValue(_event.EvenementDetailId.Value, out traitement);
                    bool isArchived = traitement != null && traitement.IsArchived;
                    item = new TraitementTimelineItem(_event, eventUserText, _scrollHandleText, _event.GetEventTitle(_traitements), _disableSwipe, _highlightBackground, isArchived);
                    break;
                case eEvenementType.Constante:
                    item = new ConstanteTimelineItem(_event, eventUserText, _scrollHandleText, _event.GetEventDescription(constantes), _disableSwipe, _highlightBackground);
                    break;
                case eEvenementType.Soin:
                    item = new SoinTimelineItem(_event, eventUserText, _scrollHandleText, _disableSwipe, _highlightBackground);
                    break;
            }

            // Sequence mode is applied after construction, so it forces swipe off whatever flag
            // the row was built with.
            if (_modeSequence)
            {
                item.IsInSequenceMode = item.DisableSwipe = true;
            }

            return item;
        }
    }
}
