// Stand-in for the real AlbuSoins sync server: import, sharing and merging of patients (004
// IPatientController), acting on the patients authors pushed (the "Patient" rows kept for V1 and
// V2 sync).
//  - GetPatientsToImport: the account's patients kept on the server that it has not confirmed
//    importing yet (ConfirmImport);
//  - SharePatients: a share id (the QR code's text) for those of the author's patients the server
//    has; GetSharedPatients resolves it, less the patients the receiver already confirmed
//    (ConfirmSharing);
//  - MergePatients: the second patient's rows move to the first, which takes the fields it lacks,
//    and the second is deleted (devices get both changes at their next pull);
//  - ShareQrCodeMark: the mail is recorded and printed, not sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using Selvolia.Inputs;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Patient = Selvolia.Medical.AlbuSoinsV2.Objects.Patient;

namespace AlbuSoinsServer
{
    public sealed class PatientController : StandInController, IPatientController
    {
        const string Patients = nameof(Patient);

        /// <summary>The tables whose rows name a patient and follow it in a merge.</summary>
        static readonly string[] LinkedTables = { "Evenement", "Traitement", "Error", "Sequence", "CabinetPatient" };

        public PatientController(Call _request) : base(_request)
        {
        }

        Dictionary<Guid, Row> LivePatients(Guid _authorId)
            => State.Table(_authorId, Patients).Where(kv => !kv.Value.Deleted).ToDictionary(kv => kv.Key, kv => kv.Value);

        public Task<ActionResult> GetPatientsToImport(LoginViewModel model)
        {
            lock (State)
            {
                Account account = AccountController.Authenticate(State, model, out EnvelopeResult refusal);
                if (account == null)
                    return Done(refusal);
                var imported = ServerState.GetOrAdd(State.ConfirmedImports, account.UserId);
                return Done(EnvelopeResult.Ok(LivePatients(account.UserId)
                    .Where(kv => !imported.Contains(kv.Key))
                    .Select(kv => kv.Value.Json.ToObject<Patient>()).ToArray()));
            }
        }

        public Task<ActionResult> ConfirmImport(Guid _authorId, IEnumerable<Guid> _patientIds)
        {
            lock (State)
            {
                var patients = LivePatients(_authorId);
                var ids = (_patientIds ?? Enumerable.Empty<Guid>()).Where(patients.ContainsKey).ToList();
                ServerState.GetOrAdd(State.ConfirmedImports, _authorId).UnionWith(ids);
                return Done(EnvelopeResult.Ok(null, $"{ids.Count} patient(s) importé(s)."));
            }
        }

        public Task<ActionResult> SharePatients(Guid _authorId, IEnumerable<Guid> _patientIds)
        {
            lock (State)
            {
                var patients = LivePatients(_authorId);
                var ids = (_patientIds ?? Enumerable.Empty<Guid>()).Distinct().Where(patients.ContainsKey).ToList();
                // Guid.Empty is how the app learns the share failed.
                if (ids.Count == 0)
                    return Done(EnvelopeResult.Warning(Guid.Empty, "Aucun de ces patients n'est sur le serveur."));
                var shareId = Guid.NewGuid();
                State.Shares[shareId] = new Share { AuthorId = _authorId, PatientIds = ids };
                return Done(EnvelopeResult.Ok(shareId));
            }
        }

        public Task<ActionResult> GetSharedPatients(Guid _authorId, Guid _partageId)
        {
            lock (State)
            {
                if (!State.Shares.TryGetValue(_partageId, out Share share))
                    return Done(EnvelopeResult.Fail("Ce QR code ne correspond à aucun partage."));
                var received = ServerState.GetOrAdd(State.ConfirmedShares, _authorId);
                var patients = LivePatients(share.AuthorId);
                return Done(EnvelopeResult.Ok(share.PatientIds
                    .Where(id => patients.ContainsKey(id) && !received.Contains(id))
                    .Select(id => patients[id].Json.ToObject<Patient>()).ToArray()));
            }
        }

        public Task<ActionResult> ConfirmSharing(Guid _authorId, IEnumerable<Guid> _patientIds)
        {
            lock (State)
            {
                var shared = State.Shares.Values.SelectMany(s => s.PatientIds).ToHashSet();
                var ids = (_patientIds ?? Enumerable.Empty<Guid>()).Where(shared.Contains).ToList();
                ServerState.GetOrAdd(State.ConfirmedShares, _authorId).UnionWith(ids);
                return Done(EnvelopeResult.Ok(null, $"{ids.Count} patient(s) reçu(s)."));
            }
        }

        public Task<ActionResult> MergePatients(Guid _authorId, IEnumerable<MergePatientParameters> _fusions)
        {
            var skipped = new List<string>();
            int merged = 0;
            lock (State)
            {
                foreach (var fusion in _fusions ?? Enumerable.Empty<MergePatientParameters>())
                {
                    var patients = LivePatients(_authorId);
                    if (fusion == null || fusion.PatientId1 == fusion.PatientId2
                        || !patients.TryGetValue(fusion.PatientId1, out Row kept) || !patients.TryGetValue(fusion.PatientId2, out Row gone))
                    {
                        skipped.Add(fusion?.ToString());
                        continue;
                    }
                    Merge(_authorId, fusion.PatientId1, kept, fusion.PatientId2, gone);
                    merged++;
                }
            }
            return Done(skipped.Count == 0
                ? EnvelopeResult.Ok(null, $"{merged} fusion(s).")
                : EnvelopeResult.Warning(null, $"{merged} fusion(s); patients inconnus du serveur : {string.Join(", ", skipped)}."));
        }

        void Merge(Guid _authorId, Guid _keptId, Row _kept, Guid _goneId, Row _gone)
        {
            var json = (JObject)_kept.Json.DeepClone();
            foreach (var property in _gone.Json.Properties())
            {
                JToken mine = json[property.Name];
                if (mine == null || mine.Type == JTokenType.Null || mine.Type == JTokenType.String && string.IsNullOrWhiteSpace((string)mine))
                    json[property.Name] = property.Value.DeepClone();
            }
            State.Save(_authorId, Guid.Empty, Patients, _keptId, json, false);

            var goneJson = (JObject)_gone.Json.DeepClone();
            goneJson["SyncStatus"] = (int)eSyncStatus.Deleted;
            State.Save(_authorId, Guid.Empty, Patients, _goneId, goneJson, true);

            foreach (string table in LinkedTables)
            {
                foreach (var (id, row) in State.Table(_authorId, table).Where(kv => ServerState.PatientOf(kv.Value.Json) == _goneId).ToList())
                {
                    var moved = (JObject)row.Json.DeepClone();
                    moved["PatientId"] = _keptId;
                    State.Save(_authorId, Guid.Empty, table, id, moved, row.Deleted);
                }
            }
        }

        public Task<ActionResult> ShareQrCode(Guid _qrCodeId, Guid _auteurId, string _emailDest, bool _toNurse)
            => ShareQrCodeMark(_qrCodeId, _auteurId, _emailDest, eSoftwareMark.AlbuSoins, _toNurse);

        public Task<ActionResult> ShareQrCodeMark(Guid _qrCodeId, Guid _auteurId, string _emailDest, eSoftwareMark _mark, bool _toNurse)
        {
            if (!_emailDest.IsValidEmail())
                return Done(EnvelopeResult.Fail("Adresse de courriel invalide."));
            lock (State)
            {
                if (!State.Shares.TryGetValue(_qrCodeId, out Share share) || share.AuthorId != _auteurId)
                    return Done(EnvelopeResult.Fail("Ce QR code ne correspond à aucun partage de cet utilisateur."));
                State.SendMail($"{_emailDest}: QR code {_qrCodeId} ({(_toNurse ? "infirmier" : "médecin")}, {_mark})");
                return Done(EnvelopeResult.Ok(null, $"QR code envoyé à {_emailDest}."));
            }
        }
    }
}
