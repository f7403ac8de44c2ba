// Stand-in for the real AlbuSoins sync server: V2 sync (003 ISyncController), `SyncV2/Pull` and
// `SyncV2/Push` (the app's SynchronizerV2.cs) for sequences, sequence associations, cabinet
// patients and patients (the same patient rows as V1). Rows are kept per author, who pulls his own
// and those of the patients he holds (ServerState.Rows); each saved row
// takes the next value of the server's clock, and a pull returns the rows changed after the
// LastPull stamp the app sends (per patient when it gives one), deletions as DeletedIds, and the
// clock as ServerTimestampData, the app's next LastPull.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace AlbuSoinsServer
{
    public sealed class SyncV2Controller : StandInController, Selvolia.Medical.AlbuSoinsV2.Objects.ISyncController
    {
        public SyncV2Controller(Call _request) : base(_request)
        {
        }

        public ActionResult Pull(SyncParameters model)
        {
            if (model == null || model.AuteurId == Guid.Empty)
                return EnvelopeResult.Fail("Paramètres de synchronisation sans auteur.");

            var targets = model.Targets ?? (eSynchronizerType[])Enum.GetValues(typeof(eSynchronizerType));
            var since = new Since(ServerState.FromStamp(model.LastPull),
                (model.PatientParameters ?? new List<PatientParameters>()).ToDictionary(p => p.PatientId, p => ServerState.FromStamp(p.LastPull)));
            var result = new SyncResultV2();
            lock (State)
            {
                var sequences = State.Rows(model.AuteurId, nameof(Sequence));
                if (targets.Contains(eSynchronizerType.Sequence))
                    Fill(result.Sequence, sequences, since, null);
                if (targets.Contains(eSynchronizerType.SequenceAssociation))
                    Fill(result.SequenceAssociation, State.Rows(model.AuteurId, nameof(SequenceAssociation)), since, sequences);
                if (targets.Contains(eSynchronizerType.CabinetPatient))
                    Fill(result.CabinetPatient, State.Rows(model.AuteurId, nameof(CabinetPatient)), since, null);
                if (targets.Contains(eSynchronizerType.Patient))
                    Fill(result.Patient, State.Rows(model.AuteurId, nameof(Patient)), since, null);
                result.ServerTimestampData = ServerState.Stamp(State.Clock);
            }
            return EnvelopeResult.Ok(result);
        }

        /// <summary>The stamp a row is compared with: its patient's when the app sent one, else the global one.</summary>
        sealed record Since(long Global, Dictionary<Guid, long> PerPatient)
        {
            public long For(Guid? _patientId) => _patientId is Guid id && PerPatient.TryGetValue(id, out long stamp) ? stamp : Global;
        }

        /// <summary>
        /// Adds the rows changed after the stamp; a deletion only when the app may have the row
        /// (a pull from the start gets live rows only). Associations belong to their sequence's patient.
        /// </summary>
        static void Fill<T>(Result<T> _into, Dictionary<Guid, Row> _rows, Since _since, Dictionary<Guid, Row> _sequences) where T : IEntitySyncV2
        {
            foreach (var (id, row) in _rows.OrderBy(kv => kv.Value.Version))
            {
                Guid? patientId = ServerState.PatientOf(row.Json);
                if (patientId == null && _sequences != null && Guid.TryParse((string)row.Json["SequenceId"], out Guid sequenceId) && _sequences.TryGetValue(sequenceId, out Row sequence))
                    patientId = ServerState.PatientOf(sequence.Json);
                long stamp = _since.For(patientId);
                if (row.Version <= stamp)
                    continue;
                if (row.Deleted)
                {
                    if (stamp > 0)
                        _into.DeletedIds.Add(id);
                }
                else
                {
                    T item = row.Json.ToObject<T>();
                    item.SyncState = eSyncState.Synchronized;
                    _into.Items.Add(item);
                }
            }
        }

        public ActionResult Push(PushParameters model)
        {
            if (model?.SyncContext == null || model.SyncContext.AuthorId == Guid.Empty)
                return EnvelopeResult.Fail("Envoi sans contexte de synchronisation.");

            var data = model.Data ?? new PushData();
            var result = new PushResult();
            var context = model.SyncContext;
            lock (State)
            {
                Save(data.Sequences, nameof(Sequence), result.Sequence, context);
                var sequences = State.Rows(context.AuthorId, nameof(Sequence));
                var associations = new List<SequenceAssociation>();
                foreach (var association in data.SequenceAssociations ?? new List<SequenceAssociation>())
                {
                    if (!IsDeleted(association) && (!sequences.TryGetValue(association.SequenceId, out Row sequence) || sequence.Deleted))
                        result.SequenceAssociation.Errors.Add(new PushError(association.Id, $"La séquence {association.SequenceId} n'existe pas.") { Type = ePushErrorType.ReferencedSequenceDoesNotExist });
                    else
                        associations.Add(association);
                }
                Save(associations, nameof(SequenceAssociation), result.SequenceAssociation, context);
                Save(data.CabinetPatients, nameof(CabinetPatient), result.CabinetPatient, context);
                Save(data.Patients, nameof(Patient), result.Patient, context);
            }
            return EnvelopeResult.Ok(result);
        }

        void Save<T>(List<T> _items, string _table, PushSpecificResult _result, SyncContext _context) where T : IEntitySyncV2
        {
            foreach (T item in _items ?? new List<T>())
            {
                if (item == null || item.Id == Guid.Empty)
                {
                    _result.Errors.Add(new PushError(Guid.Empty, $"{_table} sans identifiant."));
                    continue;
                }
                bool deleted = IsDeleted(item);
                var json = JObject.FromObject(item);
                // Patients are also read by V1 sync, which tells a deletion by SyncStatus.
                if (json.ContainsKey("SyncStatus"))
                    json["SyncStatus"] = (int)(deleted ? eSyncStatus.Deleted : eSyncStatus.Synchronized);
                State.Save(_context.AuthorId, _context.DeviceId, _table, item.Id, json, deleted);
                _result.SavedIds.Add(item.Id);
            }
        }

        static bool IsDeleted(IEntitySyncV2 _item)
            => _item.IsDeleted || _item.SyncState == eSyncState.Delete || _item is IEntitySync old && old.SyncStatus == eSyncStatus.Deleted;
    }
}
