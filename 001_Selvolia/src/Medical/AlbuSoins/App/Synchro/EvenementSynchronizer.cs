/*
 * Synchronizes Evenement records for a patient timeline. When pushing, it sends the events that
 * other events in the batch name as their previous event first. Every local add, update or delete
 * is recorded in the context's Items with its action. Before pulled pages are saved, HandlePin
 * adjusts pin flags so that the pulled data and the database keep one pinned event. Pushes select
 * rows by the event's own PatientId column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class EvenementSynchronizer : NoTsPatientDataSynchronizer<Evenement>
    {
        /// <summary>
        /// Keeps only the events that another queued event points to through EvenementPreviousId.
        /// With A and B where B's previous id is A, only A is returned. If no event is referenced,
        /// the whole list is returned unchanged.
        /// </summary>
        public override List<Evenement> GetItemsToPush(TimelineSyncContext _context)
        {
            List<Evenement> events = base.GetItemsToPush(_context);

            IEnumerable<Guid?> previousEventIds = events.Where(e => e.EvenementPreviousId != null)
                                                        .Select(e => e.EvenementPreviousId);
            List<Evenement> eventsToPush = events.Where(e => previousEventIds.Contains(e.EvenementId)).ToList();
            if(eventsToPush.Count > 0)
                events = eventsToPush;
            return events;
        }

        protected override void OnDbAdded(TimelineSyncContext _context, Evenement _entity)
        {
            base.OnDbAdded(_context, _entity);

            // The base handling runs first, then the entity and its action are recorded in the
            // context.
            _context.Items.Add(_entity, eSyncAction.Added);
        }

        protected override void OnDbUpdated(TimelineSyncContext _context, Evenement _entity)
        {
            base.OnDbUpdated(_context, _entity);

            _context.Items.Add(_entity, eSyncAction.Updated);
        }

        protected override void OnDbDeleted(TimelineSyncContext _context, Evenement _entity)
        {
            base.OnDbDeleted(_context, _entity);
            
            _context.Items.Add(_entity, eSyncAction.Deleted);
        }

        public override Task TreatPullData(TimelineSyncContext _context, PagedPullInfo<Evenement> _data)
        {
            // Pin flags must be fixed on the pulled items before the base call saves them.
            HandlePin(_context.PatientId, _data);
            
            return base.TreatPullData(_context, _data);
        }

        /// <summary>
        /// Does nothing without a patient. The pulled pinned events are sorted newest first, and
        /// every one but the newest is unpinned. The newest is then compared with the event already
        /// pinned in the database.
        /// </summary>
        private void HandlePin(Guid? _patientId, PagedPullInfo<Evenement> _data)
        {
            if(_patientId == null)
                return;

            List<Evenement> pinnedEvents = _data.Items.Where(e => e.IsPinned)
                                                .OrderByDescending(e => e.DateCreation)
                                                .ToList();
            Evenement currentPinnedEvent = Factory.Singleton.DatabaseManager.GetCurrentPinnedEvent(_patientId.Value);
            
            pinnedEvents.Skip(1).ForEach(e =>
            {
                e.IsPinned = false;
            });

            if(currentPinnedEvent != null)
            {
                // The local pin is dropped when the newest pulled pin names it as its previous
                // event or was created later. If nothing pinned was pulled, both tests are false
                // and the code goes on to keep the local pin.
                if(pinnedEvents.FirstOrDefault()?.EvenementPreviousId == currentPinnedEvent.EvenementId ||
                   currentPinnedEvent.DateCreation < pinnedEvents?.FirstOrDefault()?.DateCreation)
                {
                    currentPinnedEvent.PinInDb(false);
                    
                    return;
                }
                
                // The local pin wins here, so the pulled pin is cleared.
                if(pinnedEvents.FirstOrDefault() != null)
                {
                    pinnedEvents.First().IsPinned = false;
                }
                
                Evenement topPinnedEventPulled = _data.Items.Where(i => i.EvenementId == currentPinnedEvent?.EvenementId).SingleOrDefault();

                // A pulled copy of the locally pinned event is re-pinned only when another user
                // wrote it.
                if(topPinnedEventPulled != null && topPinnedEventPulled.AuteurId != SettingsHelper.UserId)
                    topPinnedEventPulled.IsPinned = true;
            }
        }

        protected override PushQueryBuilder<TimelineSyncContext, Evenement> PushQueryBuilder =>
            new WithPatientIdPushQueryBuilder<TimelineSyncContext, Evenement>();
    }
}
