/*
 * Synchronizes Media records, which carry a binary file stored on the device. Pulled media are
 * handled one at a time: each is downloaded, written as a .png file under the user documents
 * folder, and then saved through the base class. Pushes can be limited to a given set of media
 * ids. Large id sets are spread over several MediaSynchronizer instances. Each media whose file
 * exists is uploaded alone as a multipart request holding the context, the media record and the
 * file bytes. Media whose file is missing are deleted locally instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Selvolia.Mobile.Common.Core;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    class MediaSynchronizer : NoTsPatientDataSynchronizer<Media>
    {
        /// <summary>
        /// Null when the parameterless constructor is used; otherwise passed to
        /// MediaPushQueryBuilder and used by Push to decide on splitting.
        /// </summary>
        IEnumerable<Guid> ids;

        /// <summary>
        /// Largest id set that Push hands to the base push without splitting it first.
        /// </summary>
        const int PacketSize = 25;

        const string ContentType = "Content-Type";
        const string ContentDisposition = "Content-Disposition";

        public MediaSynchronizer() : base()
        { }

        /// <summary>
        /// Rejects null and empty id lists, so any caller building one from a filtered set must
        /// check that the set is not empty first.
        /// </summary>
        public MediaSynchronizer(IEnumerable<Guid> _ids)
        {
            _ids.ThrowIfNull(nameof(_ids));

            if (_ids.Count() == 0)
                throw new ArgumentException("La liste est vide");

            ids = _ids;
        }

        /// <summary>
        /// Wraps each item in its own single-item page because SaveToSynchronize throws
        /// NotSupportedException for any page that does not hold exactly one media.
        /// </summary>
        public override async Task TreatPullData(TimelineSyncContext _context, PagedPullInfo<Media> _data)
        {
            foreach (var item in _data.Items)
                await base.TreatPullData(_context, new PagedPullInfo<Media>(new[] { item }));
        }

        protected override async Task SaveToSynchronize(TimelineSyncContext _context, PagedPullInfo<Media> _data)
        {
            if (_data.Items.Count() != 1)
                throw new NotSupportedException("L'enregistrement des médias ne peut se faire que une par une.");

            var m = _data.Items.Single();

            var bytes = await Factory.Singleton.RemoteManager.AlbuSoins.Download($"Media/Download/{m.Id}", default(eServerRequestingMethod?));
                
            // The local path is built from the media Id, so pulling the same media again
            // overwrites the same file.
            m.Path = Path.Combine(PathHelper.GetUserDocumentsPath(), m.Id.ToString()) + ".png";

            File.WriteAllBytes(m.Path, bytes);

            await base.SaveToSynchronize(_context, _data);
        }

        /// <summary>
        /// Above PacketSize ids, the list is split using PacketSize and each part is synchronized
        /// by a new MediaSynchronizer restricted to that part; at PacketSize or fewer, or with no
        /// ids, the base push runs directly.
        /// </summary>
        protected override async Task Push(TimelineSyncContext _context)
        {
            if (ids != null && ids.Count() > PacketSize)
            {
                foreach (var part in ids.Split(PacketSize))
                    await new MediaSynchronizer(part).Synchronize(_context);
            }
            else
                await base.Push(_context);
        }

        protected override PushQueryBuilder<TimelineSyncContext, Media> PushQueryBuilder => new MediaPushQueryBuilder(ids);

        /// <summary>
        /// Pushes entities singly because PushToServer calls Single on the items it receives.
        /// </summary>
        protected override async Task PushEntities(TimelineSyncContext _context, IEnumerable<Media> _items)
        {
            foreach(var m in _items)
            {
                // When the file is missing, the error is logged and the media row is deleted. Its
                // Evenement is also deleted, but only while that event still has status New.
                if (!File.Exists(m.Path))
                {
                    Factory.Singleton.LogManager.AddError($"Le média {m.MediaId} de type {m.Type} n'existe pas à l'endroit suivant : {m.Path}.\nSyncStatus : {m.SyncStatus}\nIsDeleted : {m.IsDeleted}");
                    Factory.Singleton.DatabaseManager.Delete(m);

                    var e = Factory.Singleton.DatabaseManager.Table<Evenement>(e => e.MediaId == m.MediaId).SingleOrDefault();
                    if (e != null && e.SyncStatus == eSyncStatus.New)
                        Factory.Singleton.DatabaseManager.Delete(e);

                    continue;
                }

                await base.PushEntities(_context, new[] { m });
            }
        }

        protected override async Task PushToServer(TimelineSyncContext _context, IEnumerable<Media> _items)
            => await Upload(_context, _items.Single());

        /// <summary>
        /// Builds three form-data parts named context, media and file; the first two are UTF-8 JSON
        /// and the file part is sent as octet-stream bytes read from the media path.
        /// </summary>
        async Task Upload(TimelineSyncContext _context, Media _m)
        {
            using (var mpc = new MultipartFormDataContent())
            {
                var sc = new StringContent(JsonConvert.SerializeObject(_context), Encoding.UTF8, "application/json");
                sc.Headers.Add(ContentDisposition, "form-data; name=\"context\"");

                mpc.Add(sc);

                sc = new StringContent(JsonConvert.SerializeObject(_m), Encoding.UTF8, "application/json");
                sc.Headers.Add(ContentDisposition, "form-data; name=\"media\"");

                mpc.Add(sc);

                var bc = new ByteArrayContent(File.ReadAllBytes(_m.Path));
                bc.Headers.Add(ContentType, "application/octet-stream");
                bc.Headers.Add(ContentDisposition, $"form-data; name=\"file\"; filename=\"{Path.GetFileName(_m.Path)}\"");

                mpc.Add(bc, "file", Path.GetFileName(_m.Path));

                await Factory.Singleton.RemoteManager.AlbuSoins.Upload("Media/Upload", mpc);
            }
        }
    }
}
