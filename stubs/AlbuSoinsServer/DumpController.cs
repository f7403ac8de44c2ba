// Stand-in for the real AlbuSoins sync server: the diagnostic report's database dumps (008
// IDumpController). Dump/GetPassword and Dump/GetRestorePassword give the key the app encrypts its
// dump with (one per server run, so a dump can be read back while the server runs); Dump/Send takes
// one zipped file per request (multipart: a "_userId" JSON field and the "file" part) and keeps its
// content for that user; Dump/GetDump {_userId, _deviceId}, which has no contract in 008, returns the
// files kept for the user.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Web.Mvc;
using Selvolia.Medical.Server;

namespace AlbuSoinsServer
{
    public sealed class DumpController : StandInController, IDumpController
    {
        public DumpController(Call _request) : base(_request)
        {
        }

        public ActionResult GetPassword() => EnvelopeResult.Ok(State.DumpPassword);

        public ActionResult GetRestorePassword() => EnvelopeResult.Ok(State.DumpPassword);

        /// <summary>The interface's Send reads the request's form, as an MVC action would.</summary>
        public ActionResult Send() => SendAsync().GetAwaiter().GetResult();

        public async Task<ActionResult> SendAsync()
        {
            Guid userId = Request.Arg<Guid>("_userId");
            byte[] zip = await Request.FileAsync("file");
            if (userId == Guid.Empty)
                return EnvelopeResult.Fail("Envoi sans utilisateur.");
            if (zip == null)
                return EnvelopeResult.Fail("Fichier absent.");

            var files = new List<DumpFile>();
            try
            {
                using (var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                {
                    foreach (var entry in archive.Entries)
                    {
                        using (var content = new MemoryStream())
                        {
                            using (var input = entry.Open())
                                input.CopyTo(content);
                            files.Add(new DumpFile { FileName = entry.FullName, Content = content.ToArray() });
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                return EnvelopeResult.Fail("Le fichier reçu n'est pas une archive zip.");
            }

            lock (State)
            {
                var kept = ServerState.GetOrAdd(State.Dumps, userId);
                kept.RemoveAll(f => files.Exists(n => n.FileName == f.FileName));
                kept.AddRange(files);
            }
            return EnvelopeResult.Ok(null, $"{files.Count} fichier(s) reçu(s).");
        }

        public ActionResult GetDump(Guid _userId, Guid _deviceId)
        {
            lock (State)
            {
                if (!State.Dumps.TryGetValue(_userId, out var files) || files.Count == 0)
                    return EnvelopeResult.Fail("Aucune sauvegarde pour cet utilisateur.");
                return EnvelopeResult.Ok(files.ToArray(), $"{files.Count} fichier(s) sauvegardé(s) pour cet utilisateur.");
            }
        }
    }
}
