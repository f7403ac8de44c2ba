// Stand-in for the real AlbuSoins sync server: media (004 IMediaController, plus the V1 Media sync
// routes). Media/Upload takes the app's multipart form (parts "context" and "media" as JSON, "file"
// the bytes, MediaSynchronizer.cs), keeps the bytes and the media row for the author; Media/Download
// returns the bytes, and empty bytes for an id it has no file for (the app writes whatever it gets
// to the media's local file, so there is no 404).
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;

namespace AlbuSoinsServer
{
    public sealed class MediaController : SyncController<Media, Discharge>, IMediaController
    {
        public MediaController(Call _request) : base(_request, true)
        {
        }

        public Task<FileContentResult> Download(Guid id)
        {
            lock (State)
            {
                State.MediaFiles.TryGetValue(id, out byte[] bytes);
                return Task.FromResult<FileContentResult>(new MediaFileResult(bytes));
            }
        }

        public async Task<ActionResult> Upload()
        {
            var context = Request.Arg<V1SyncContext>("context");
            var media = Request.Arg<Media>("media");
            byte[] file = await Request.FileAsync("file");
            if (context == null || context.AuthorId == Guid.Empty)
                return EnvelopeResult.Fail("Contexte de synchronisation sans auteur.");
            if (media == null || media.MediaId == Guid.Empty)
                return EnvelopeResult.Fail("Média sans identifiant.");
            if (file == null)
                return EnvelopeResult.Fail("Fichier du média absent.");

            lock (State)
            {
                State.MediaFiles[media.MediaId] = file;
                State.Save(context.AuthorId, context.DeviceId, nameof(Media), media.MediaId, JObject.FromObject(media), media.SyncStatus == eSyncStatus.Deleted);
            }
            return EnvelopeResult.Ok(null, $"Média reçu ({file.Length} octets).");
        }
    }
}
