// Stand-in for the real AlbuSoins sync server: V1 sync (004 ISyncController<,,>), one route family
// per entity, `{Entity}/GetPullDatas`, `{Entity}/Discharge` and `{Entity}/Push`, bodies
// {Context, Items} (the app's Synchro/Synchronizer.cs). Rows are kept per author (Context.AuthorId),
// who pulls his own and those of the patients he holds (ServerState.Rows), whoever pushed them;
// a device gets the rows it has not acknowledged yet at their current version, so once it
// discharges them they are not sent again unless someone pushes a change. Rows pushed with
// SyncStatus Deleted are kept as deletions and sent to the devices that had them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Patient = Selvolia.Medical.AlbuSoinsV2.Synchro.Patient;

namespace AlbuSoinsServer
{
    /// <summary>
    /// The V1 sync context as the app sends it (the Patients/Auteurs/Items dictionaries it also
    /// serializes are ignored).
    /// </summary>
    public class V1SyncContext
    {
        public Guid AuthorId { get; set; }
        public Guid DeviceId { get; set; }
        public Guid? PatientId { get; set; }
    }

    public class SyncController<TEntity, TDischarge> : StandInController, ISyncController<V1SyncContext, TEntity, TDischarge>
        where TEntity : class, IEntitySync
        where TDischarge : Selvolia.Medical.AlbuSoinsV2.Synchro.Discharge
    {
        public const int PageSize = 100;

        readonly bool paged;

        /// <param name="_paged">
        /// True for the entities the app pulls as PagedPullInfo (pages of PageSize, the app pulls
        /// again while RemainingAfter > 0); false for those it pulls as a plain array, all at once.
        /// </param>
        public SyncController(Call _request, bool _paged) : base(_request)
        {
            paged = _paged;
        }

        protected static string TableName => typeof(TEntity).Name;

        public Task<ActionResult> GetPullDatas(V1SyncContext _context)
        {
            if (_context == null || _context.AuthorId == Guid.Empty)
                return Done(EnvelopeResult.Fail("Contexte de synchronisation sans auteur."));
            lock (State)
                return Done(EnvelopeResult.Ok(Shape(_context, Pending<TEntity>(_context, TableName))));
        }

        protected virtual object Shape(V1SyncContext _context, List<TEntity> _pending)
        {
            if (!paged)
                return _pending.ToArray();
            return new PagedPullInfo<TEntity>(_pending.Take(PageSize).ToList()) { RemainingAfter = Math.Max(0, _pending.Count - PageSize) };
        }

        /// <summary>
        /// The rows of a table this device has not acknowledged at their current version, oldest
        /// first, of the context's patient when it names one; deletions only go to devices that
        /// had the row.
        /// </summary>
        protected List<T> Pending<T>(V1SyncContext _context, string _table) where T : class, IEntitySync
        {
            var known = State.Acknowledged(_context.AuthorId, _context.DeviceId, _table);
            return State.Rows(_context.AuthorId, _table)
                .Where(kv => (known.TryGetValue(kv.Key, out long seen) ? seen : 0) < kv.Value.Version)
                .Where(kv => !kv.Value.Deleted || known.ContainsKey(kv.Key))
                .Where(kv => _context.PatientId == null || ServerState.PatientOf(kv.Value.Json) is not Guid patient || patient == _context.PatientId)
                .OrderBy(kv => kv.Value.Version)
                .Select(kv => Read<T>(kv.Value))
                .ToList();
        }

        protected static T Read<T>(Row _row) where T : class, IEntitySync
        {
            T item = _row.Json.ToObject<T>();
            item.SyncStatus = _row.Deleted ? eSyncStatus.Deleted : eSyncStatus.Synchronized;
            if (item is ITSDischarge withTs)
                withTs.TS = ServerState.Stamp(_row.Version);
            return item;
        }

        /// <summary>
        /// The device has saved these rows: at the version its TS names (TSDischarge), else the
        /// current one.
        /// </summary>
        public Task<ActionResult> Discharge(V1SyncContext _context, IEnumerable<TDischarge> _discharges)
        {
            if (_context == null || _context.AuthorId == Guid.Empty)
                return Done(EnvelopeResult.Fail("Contexte de synchronisation sans auteur."));
            int count = 0;
            lock (State)
            {
                var rows = State.Rows(_context.AuthorId, TableName);
                var known = State.Acknowledged(_context.AuthorId, _context.DeviceId, TableName);
                foreach (TDischarge discharge in _discharges ?? Enumerable.Empty<TDischarge>())
                {
                    if (discharge == null || !rows.TryGetValue(discharge.Id, out Row row))
                        continue;
                    long version = discharge is ITSDischarge withTs && withTs.TS?.Length == 8 ? ServerState.FromStamp(withTs.TS) : row.Version;
                    known[discharge.Id] = Math.Max(version, known.TryGetValue(discharge.Id, out long seen) ? seen : 0);
                    count++;
                }
            }
            return Done(EnvelopeResult.Ok(null, $"{count} reçu(s)."));
        }

        public Task<ActionResult> Push(V1SyncContext _context, IEnumerable<TEntity> _discharges)
        {
            if (_context == null || _context.AuthorId == Guid.Empty)
                return Done(EnvelopeResult.Fail("Contexte de synchronisation sans auteur."));
            var items = (_discharges ?? Enumerable.Empty<TEntity>()).Where(i => i != null).ToList();
            if (items.Any(i => ((IItem)i).Id == Guid.Empty))
                return Done(EnvelopeResult.Fail($"{TableName} sans identifiant."));
            lock (State)
            {
                foreach (TEntity item in items)
                    State.Save(_context.AuthorId, _context.DeviceId, TableName, ((IItem)item).Id, JObject.FromObject(item), item.SyncStatus == eSyncStatus.Deleted);
            }
            return Done(EnvelopeResult.Ok(null, $"{items.Count} enregistré(s)."));
        }
    }

    /// <summary>
    /// Patients are pulled as PatientPullInfo: first the pictures (photo, signature) of the
    /// patients to send, in Medium, which the app downloads and discharges through the Media
    /// routes; once none is left, the patients themselves.
    /// </summary>
    public sealed class PatientSyncController : SyncController<Patient, TSDischarge>
    {
        public PatientSyncController(Call _request) : base(_request, false)
        {
        }

        protected override object Shape(V1SyncContext _context, List<Patient> _pending)
        {
            var pictureIds = _pending.Where(p => !p.IsDeleted)
                .SelectMany(p => new[] { p.PhotoId, p.SignatureId })
                .Where(id => id != null).Select(id => id.Value).ToHashSet();
            var medium = Pending<Media>(new V1SyncContext { AuthorId = _context.AuthorId, DeviceId = _context.DeviceId }, nameof(Media))
                .Where(m => pictureIds.Contains(m.MediaId)).ToList();
            return medium.Count > 0
                ? new PatientPullInfo { Items = new Patient[0], Medium = medium }
                : new PatientPullInfo { Items = _pending, Medium = new Media[0] };
        }
    }
}
