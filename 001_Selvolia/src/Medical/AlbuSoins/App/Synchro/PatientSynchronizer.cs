/*
 * Synchronizes patients, linking them with their photo and signature media. During a pull, a page
 * that carries media is handed to a MediaSynchronizer in place of the patient handling. The page
 * is counted as still having data while its media list is non-empty. After a pull is treated, the
 * pulled patients are checked for duplicates unless a debug flag disables it. During a push, any
 * photos and signatures the patients reference are synchronized as media before the patients
 * themselves. Database add, update and delete events record each patient in the context's Patients
 * collection with the matching action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;

using Patient = Selvolia.Medical.AlbuSoinsV2.Synchro.Patient;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    class PatientSynchronizer : PersonSynchronizer<Patient, PatientPullInfo>
    {
        /// <summary>
        /// When Medium holds entries, only the media are treated in this call and the base patient
        /// handling is skipped.
        /// </summary>
        public override async Task TreatPullData(PatientsSyncContext _context, PatientPullInfo _data)
        {
            if (_data.Medium != null && _data.Medium.Count() > 0)
                await new MediaSynchronizer().TreatPullData(new TimelineSyncContext(_context),
                    new PagedPullInfo<Media>(_data.Medium));
            else
                await base.TreatPullData(_context, _data);
        }

        public override async Task OnPullDataTreated(PatientsSyncContext _context, PatientPullInfo _data)
        {
            // The duplicate check receives the pulled items cast to the Objects.Patient type and a
            // callback that does nothing.
            if (!DebugConfig.DisableDischarge)
                await ImportPatientHelper.CheckDoublons(_data.Items.Select(p => (Selvolia.Medical.AlbuSoinsV2.Objects.Patient)p).ToList(), _ => { }, false);

            await base.OnPullDataTreated(_context, _data);
        }

        /// <summary>
        /// A null Medium yields a null comparison, which counts as false, so nothing is reported as
        /// remaining.
        /// </summary>
        protected override bool IsPullDataRemaining(PatientPullInfo _data) => _data.Medium?.Count() > 0;

        protected override TSDischarge[] GetDischargeItems(PatientPullInfo _data)
            => GetTSDischargeItems(_data.Items);

        protected override bool IsPullDataEmpty(PatientPullInfo _data) => !_data.HasData;

        protected override async Task SaveToSynchronize(PatientsSyncContext _context, PatientPullInfo _data)
            => await SaveEntities(_context, _data.Items);

        protected override void OnDbAdded(PatientsSyncContext _context, Patient _entity)
        {
            base.OnDbAdded(_context, _entity);

            _context.Patients.Add(_entity, eSyncAction.Added);
        }

        protected override void OnDbUpdated(PatientsSyncContext _context, Patient _entity)
        {
            base.OnDbAdded(_context, _entity);

            _context.Patients.Add(_entity, eSyncAction.Updated);
        }

        protected override void OnDbDeleted(PatientsSyncContext _context, Patient _entity)
        {
            base.OnDbDeleted(_context, _entity);

            _context.Patients.Add(_entity, eSyncAction.Deleted);
        }

        protected override PushQueryBuilder<PatientsSyncContext, Patient> PushQueryBuilder
            => new WithPatientIdPushQueryBuilder<PatientsSyncContext, Patient>();

        /// <summary>
        /// Keeps only patients whose selected id has a value and returns those values; the selector
        /// is called twice per kept patient.
        /// </summary>
        Guid[] GetItemsWithValue(IEnumerable<Patient> _items, Func<Patient, Guid?> _getProp)
            => _items.Where(p => _getProp(p) != null).Select(p => _getProp(p).Value).ToArray();

        protected override async Task PushEntities(PatientsSyncContext _context, IEnumerable<Patient> _items)
        {
            var photoIds = GetItemsWithValue(_items, p => p.PhotoId);
            var signatureIds = GetItemsWithValue(_items, p => p.SignatureId);

            // Union removes repeats: photos {A, B} with signatures {B} give {A, B}.
            var ids = photoIds.Union(signatureIds);

            // The count check is needed because the MediaSynchronizer constructor throws on an
            // empty id list.
            if (ids.Count() > 0)
                await new MediaSynchronizer(ids).Synchronize(new TimelineSyncContext(_context));

            await base.PushEntities(_context, _items);
        }
    }
}
