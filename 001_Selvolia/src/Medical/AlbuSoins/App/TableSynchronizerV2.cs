/*
 * A base class for V2 tables whose pushed rows are the stored rows themselves, and four
 * synchronizers that bind one table each. A push runs in order: AddPushEntities drains the
 * inherited EntitiesToPush queue into the table's list inside the request's PushData, then, once
 * the server answers, TreatPushedEntities and TreatPushErrors read that same list and the table's
 * slot in PushResult. Each subclass only names its table and the property holding its rows in the
 * sync result, the pull callback, the push data and the push result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A V2 table whose rows are pushed as they are stored. Rows leave the waiting list as they
    /// go into a request; those the server saved are marked synchronized, the others are reported.
    /// </summary>
    public abstract class TableSynchronizer<TEntity> : TableSynchronizer<TEntity, TEntity>
        where TEntity : IEntitySyncV2, new()
    {
        /// <summary>
        /// Moves up to _remainingSpaceAvailable waiting rows into the request; -1 when the request
        /// is full.
        /// </summary>
        public override int AddPushEntities(PushParameters _params, int _remainingSpaceAvailable)
        {
            // No room at all gives -1; room with no waiting rows gives 0 through the lines below.
            if (_remainingSpaceAvailable <= 0)
                return -1;
            // ToList takes a copy before RemoveRange runs, since a lazy Take would read the list
            // after it was emptied. Example: 5 waiting rows and 3 free places give a batch of 3;
            // RemoveRange drops those same first 3, 2 rows stay waiting and 3 is returned.
            List<TEntity> batch = EntitiesToPush.Take(_remainingSpaceAvailable).ToList();
            GetPushParameterList(_params.Data).AddRange(batch);
            EntitiesToPush.RemoveRange(0, batch.Count);
            return batch.Count;
        }

        public override void TreatPushedEntities(PushParameters _params, PushResult _pushResult)
        {
            PushSpecificResult result = GetPushResultSpecific(_pushResult);
            // With no result for this table, or no saved ids, nothing is treated, and the rows
            // sent in this request are no longer in EntitiesToPush.
            if (result?.SavedIds == null)
                return;
            // Only rows this request carried for this table are matched by Id against SavedIds;
            // the rest are not passed to TreatPushedEntity.
            foreach (TEntity entity in GetPushParameterList(_params.Data).Where(e => result.SavedIds.Contains(e.Id)).ToList())
                TreatPushedEntity(entity);
        }

        /// <summary>
        /// One action per row the server refused: it records why in the logs.
        /// </summary>
        public override List<Action> TreatPushErrors(PushParameters _params, PushResult _pushResult)
        {
            PushSpecificResult result = GetPushResultSpecific(_pushResult);
            // A missing result or error list gives an empty list. The actions are only built here:
            // each log line is written when the caller invokes its action.
            return (result?.Errors ?? new List<PushError>())
                .Select(error => (Action)(() => Factory.Singleton.LogManager.AddError($"{GetSynchronizerType()} {error.EntityId} refusé par le serveur ({error.Type}) : {error.Message}")))
                .ToList();
        }
    }

    /// <summary>
    /// Each property chosen below must be this table's own; naming another table's slot would route
    /// that table's rows and results through this synchronizer.
    /// </summary>
    public class SequenceSynchronizer : TableSynchronizer<Sequence>
    {
        public override eSynchronizerType GetSynchronizerType() => eSynchronizerType.Sequence;
        protected override Result<Sequence> GetSpecificSyncResult(SyncResultV2 _sr) => _sr.Sequence;
        protected override Result<Sequence> GetResultCorrespondingProperty(PullCallbackResult _pullCallbackResult) => _pullCallbackResult.Sequence;
        protected override List<Sequence> GetPushParameterList(PushData _data) => _data.Sequences;
        protected override PushSpecificResult GetPushResultSpecific(PushResult _pushResult) => _pushResult.Sequence;
    }

    public class SequenceAssociationSynchronizer : TableSynchronizer<SequenceAssociation>
    {
        public override eSynchronizerType GetSynchronizerType() => eSynchronizerType.SequenceAssociation;
        protected override Result<SequenceAssociation> GetSpecificSyncResult(SyncResultV2 _sr) => _sr.SequenceAssociation;
        protected override Result<SequenceAssociation> GetResultCorrespondingProperty(PullCallbackResult _pullCallbackResult) => _pullCallbackResult.SequenceAssociation;
        protected override List<SequenceAssociation> GetPushParameterList(PushData _data) => _data.SequenceAssociations;
        protected override PushSpecificResult GetPushResultSpecific(PushResult _pushResult) => _pushResult.SequenceAssociation;
    }

    public class CabinetPatientSynchronizer : TableSynchronizer<CabinetPatient>
    {
        public override eSynchronizerType GetSynchronizerType() => eSynchronizerType.CabinetPatient;
        protected override Result<CabinetPatient> GetSpecificSyncResult(SyncResultV2 _sr) => _sr.CabinetPatient;
        protected override Result<CabinetPatient> GetResultCorrespondingProperty(PullCallbackResult _pullCallbackResult) => _pullCallbackResult.CabinetPatient;
        protected override List<CabinetPatient> GetPushParameterList(PushData _data) => _data.CabinetPatients;
        protected override PushSpecificResult GetPushResultSpecific(PushResult _pushResult) => _pushResult.CabinetPatient;
    }

    public class PatientSynchronizerV2 : TableSynchronizer<Patient>
    {
        public override eSynchronizerType GetSynchronizerType() => eSynchronizerType.Patient;
        protected override Result<Patient> GetSpecificSyncResult(SyncResultV2 _sr) => _sr.Patient;
        protected override Result<Patient> GetResultCorrespondingProperty(PullCallbackResult _pullCallbackResult) => _pullCallbackResult.Patient;
        protected override List<Patient> GetPushParameterList(PushData _data) => _data.Patients;
        protected override PushSpecificResult GetPushResultSpecific(PushResult _pushResult) => _pushResult.Patient;
    }
}
