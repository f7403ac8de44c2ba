// The sync server stand-in (stubs/AlbuSoinsServer), one test per route family, over HTTP on
// loopback against an instance started for each test (port 0), through the 004/003 contracts and
// the app's envelope and enums, with bodies shaped as the app sends them.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using AlbuSoinsServer;
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;
using Xunit;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Synchro.Auteur;
using LoginViewModel = Selvolia.Medical.AlbuSoinsV2.Synchro.LoginViewModel;
using Patient = Selvolia.Medical.AlbuSoinsV2.Synchro.Patient;

namespace Selvolia.Tests
{
    public sealed class ServerTests : IAsyncLifetime
    {
        const string Password = "Secret1!";
        RunningServer server;
        HttpClient http;

        public async Task InitializeAsync()
        {
            server = await AlbuSoinsServer.Program.StartAsync(0);
            http = new HttpClient { BaseAddress = new Uri(server.BaseUrl) };
        }

        public async Task DisposeAsync()
        {
            http.Dispose();
            await server.DisposeAsync();
        }

        async Task<ItemResult<T>> Post<T>(string _route, object _body)
        {
            var response = await http.PostAsync(_route, _body is HttpContent content ? content
                : _body == null ? null : new StringContent(JsonConvert.SerializeObject(_body), Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonConvert.DeserializeObject<ItemResult<T>>(await response.Content.ReadAsStringAsync());
        }

        Task<ItemResult<object>> Post(string _route, object _body) => Post<object>(_route, _body);

        static object Registration(string _email) => new { _email, _password = Password, _firstName = "Anne", _name = "Martin", _phone = "0612345678",
            _infCount = 1, _customerType = eCustomerType.Albus, _subSoftwareMark = eSubSoftwareMark.Nurse };

        async Task<LoginItem> Register(string _email)
        {
            Assert.Equal(eRegistrationResult.Success, (await Post<eRegistrationResult>("Account/RegisterAccount", Registration(_email))).Data);
            return (await Post<LoginItem>("Account/Login", new LoginViewModel { Login = _email, Password = Password })).Data;
        }

        static Patient NewPatient(LoginItem _user, string _name) => new Patient { PatientId = Guid.NewGuid(), Nom = _name, Prenom = "Paul", AuteurId = _user.UserId, SyncStatus = eSyncStatus.Created };

        static Evenement NewEvent(LoginItem _user, Guid _patientId, string _text, int _minutes = 0) => new Evenement { EvenementId = Guid.NewGuid(), PatientId = _patientId,
            AuteurId = _user.UserId, Type = eEvenementType.Soin, DateCreation = DateTime.Today.AddMinutes(_minutes), Description = _text, SyncStatus = eSyncStatus.Created };

        /// <summary>A multipart part as the app builds it: JSON with its own Content-Disposition.</summary>
        static StringContent Part(object _value, string _name)
        {
            var part = new StringContent(JsonConvert.SerializeObject(_value), Encoding.UTF8, "application/json");
            part.Headers.Add("Content-Disposition", $"form-data; name=\"{_name}\"");
            return part;
        }

        static ByteArrayContent FilePart(byte[] _bytes) => new ByteArrayContent(_bytes) { Headers = { { "Content-Type", "application/octet-stream" } } };

        [Fact]
        public async Task Account_LogsInRegisteredAccountsOnlyAndNeverGrantsTheNetworkOption()
        {
            LoginItem user = await Register("anne@example.fr");
            Assert.NotEqual(Guid.Empty, user.UserId);
            Assert.False(user.IsASNetworkOptionActivated);
            Assert.Equal(eAppCompteType.LocalAccount, user.LoginType);

            Assert.Equal(eRegistrationResult.LoginAllreadyUsed, (await Post<eRegistrationResult>("Account/RegisterAccount", Registration("ANNE@example.fr"))).Data);
            Assert.Equal(eRegistrationResult.InvalidInput, (await Post<eRegistrationResult>("Account/RegisterAccount", Registration("not-an-email"))).Data);

            var wrong = await Post<LoginItem>("Account/Login", new LoginViewModel { Login = "anne@example.fr", Password = "nope" });
            Assert.Equal(eResultStatus.PasswordError, wrong.Status);
            Assert.Null(wrong.Error);
            Assert.Null(wrong.Data);
            Assert.Equal(eResultStatus.LoginError, (await Post<LoginItem>("Account/Login", new LoginViewModel { Login = "nobody@example.fr", Password = Password })).Status);

            Assert.Equal(ePasswordLostResult.PasswordSent, (await Post<ePasswordLostResult>("Account/SendPasswordArd", new { login = "anne@example.fr" })).Data);
            Assert.Equal(ePasswordLostResult.NoAccount, (await Post<ePasswordLostResult>("Account/SendPasswordArd", new { login = "nobody@example.fr" })).Data);
        }

        [Fact]
        public async Task SyncV1_KeepsPushesPerAuthorAndStopsResendingDischargedRows()
        {
            LoginItem user = await Register("anne@example.fr"), other = await Register("bea@example.fr");
            var phone = new { AuthorId = user.UserId, DeviceId = Guid.NewGuid() };
            var tablet = new { AuthorId = user.UserId, DeviceId = Guid.NewGuid() };
            Assert.Equal("Martin", Assert.Single((await Post<Auteur[]>("Auteur/GetPullDatas", new { Context = tablet })).Data).Nom);

            Patient patient = NewPatient(user, "Durand");
            Assert.True((await Post("Patient/Push", new { Context = phone, Items = new[] { patient } })).IsSuccess);
            Assert.Empty((await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = phone })).Data.Items);
            Assert.Empty((await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = new { AuthorId = other.UserId, phone.DeviceId } })).Data.Items);
            Patient pulled = Assert.Single((await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = tablet })).Data.Items);
            Assert.Equal("Durand", pulled.Nom);
            await Post("Patient/Discharge", new { Context = tablet, Items = new[] { new TSDischarge { Id = pulled.Id, TS = pulled.PatientTs } } });
            Assert.Empty((await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = tablet })).Data.Items);

            patient.Nom = "Durand-Leroy";
            await Post("Patient/Push", new { Context = phone, Items = new[] { patient } });
            Assert.Equal("Durand-Leroy", Assert.Single((await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = tablet })).Data.Items).Nom);

            var events = Enumerable.Range(0, 150).Select(i => NewEvent(user, patient.PatientId, "soin " + i, i)).ToList();
            await Post("Evenement/Push", new { Context = phone, Items = events });
            var timeline = new { tablet.AuthorId, tablet.DeviceId, PatientId = (Guid?)patient.PatientId };
            Assert.Empty((await Post<PagedPullInfo<Evenement>>("Evenement/GetPullDatas", new { Context = new { timeline.AuthorId, timeline.DeviceId, PatientId = Guid.NewGuid() } })).Data.Items);
            int pulledCount = 0;
            foreach (int expected in new[] { 100, 50 })
            {
                var page = (await Post<PagedPullInfo<Evenement>>("Evenement/GetPullDatas", new { Context = timeline })).Data;
                Assert.Equal(expected, page.Items.Count());
                Assert.Equal(150 - pulledCount - expected, page.RemainingAfter);
                await Post("Evenement/Discharge", new { Context = timeline, Items = page.Items.Select(e => new Discharge { Id = e.Id }) });
                pulledCount += expected;
            }
            Assert.False((await Post<PagedPullInfo<Evenement>>("Evenement/GetPullDatas", new { Context = timeline })).Data.HasData);
            Assert.Equal(eResultStatus.Error, (await Post("Soin/Push", new { Context = new { AuthorId = Guid.Empty }, Items = new Soin[0] })).Status);
        }

        [Fact]
        public async Task Media_KeepsUploadedBytesAndPatientsPullTheirPicturesFirst()
        {
            LoginItem user = await Register("anne@example.fr");
            var phone = new { AuthorId = user.UserId, DeviceId = Guid.NewGuid() };
            var tablet = new { AuthorId = user.UserId, DeviceId = Guid.NewGuid() };
            var media = new Media { MediaId = Guid.NewGuid(), Type = eMediaType.Photo, Path = "/data/photo.png", AuteurId = user.UserId };
            byte[] bytes = { 137, 80, 78, 71, 1, 2, 3 };
            var upload = new MultipartFormDataContent { Part(phone, "context"), Part(media, "media") };
            upload.Add(FilePart(bytes), "file", "photo.png");
            Assert.True((await Post("Media/Upload", upload)).IsSuccess);
            Assert.Equal(eResultStatus.Error, (await Post("Media/Upload", new MultipartFormDataContent { Part(phone, "context"), Part(media, "media") })).Status);

            Assert.Equal(bytes, await (await http.PostAsync($"Media/Download/{media.MediaId}", null)).Content.ReadAsByteArrayAsync());
            Assert.Equal(bytes, await http.GetByteArrayAsync($"Media/DownloadImage?id={media.MediaId}"));
            Assert.Empty(await (await http.PostAsync($"Media/Download/{Guid.NewGuid()}", null)).Content.ReadAsByteArrayAsync());

            Patient patient = NewPatient(user, "Durand");
            patient.PhotoId = media.MediaId;
            await Post("Patient/Push", new { Context = phone, Items = new[] { patient } });
            var first = (await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = tablet })).Data;
            Assert.Empty(first.Items);
            Assert.Equal(media.MediaId, Assert.Single(first.Medium).MediaId);
            await Post("Media/Discharge", new { Context = tablet, Items = new[] { new Discharge { Id = media.MediaId } } });
            var second = (await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = tablet })).Data;
            Assert.Empty(second.Medium);
            Assert.Equal(patient.PatientId, Assert.Single(second.Items).PatientId);
        }

        [Fact]
        public async Task SyncV2_PullsWhatChangedAfterAGrowingTimestamp()
        {
            LoginItem user = await Register("anne@example.fr"), other = await Register("bea@example.fr");
            var sequence = new Sequence { SequenceId = Guid.NewGuid(), Nom = "Matin", PatientId = Guid.NewGuid(), SequenceDt = DateTime.Today };
            var association = new SequenceAssociation(sequence.SequenceId) { NoteText = "pansement" };
            var orphan = new SequenceAssociation(Guid.NewGuid());
            var push = new PushParameters(user.UserId, Guid.NewGuid());
            push.Data.Sequences.Add(sequence);
            push.Data.SequenceAssociations.AddRange(new[] { association, orphan });
            PushResult pushed = (await Post<PushResult>("SyncV2/Push", push)).Data;
            Assert.Equal(new[] { sequence.Id }, pushed.Sequence.SavedIds);
            Assert.Equal(new[] { association.Id }, pushed.SequenceAssociation.SavedIds);
            Assert.Equal(ePushErrorType.ReferencedSequenceDoesNotExist, Assert.Single(pushed.SequenceAssociation.Errors).Type);

            var targets = new[] { eSynchronizerType.Sequence, eSynchronizerType.SequenceAssociation };
            SyncResultV2 all = (await Post<SyncResultV2>("SyncV2/Pull", new SyncParameters { AuteurId = user.UserId, Targets = targets })).Data;
            Assert.Equal("Matin", Assert.Single(all.Sequence.Items).Nom);
            Assert.Equal("pansement", Assert.Single(all.SequenceAssociation.Items).NoteText);
            Assert.Empty((await Post<SyncResultV2>("SyncV2/Pull", new SyncParameters { AuteurId = other.UserId, Targets = targets })).Data.Sequence.Items);
            var since = new SyncParameters { AuteurId = user.UserId, Targets = targets, LastPull = all.ServerTimestampData };
            SyncResultV2 none = (await Post<SyncResultV2>("SyncV2/Pull", since)).Data;
            Assert.Empty(none.Sequence.Items);
            Assert.Empty(none.Sequence.DeletedIds);

            sequence.IsDeleted = true;
            push = new PushParameters(user.UserId, Guid.NewGuid());
            push.Data.Sequences.Add(sequence);
            await Post<PushResult>("SyncV2/Push", push);
            SyncResultV2 after = (await Post<SyncResultV2>("SyncV2/Pull", since)).Data;
            Assert.Equal(new[] { sequence.Id }, after.Sequence.DeletedIds);
            Assert.Empty(after.Sequence.Items);
            Assert.True(string.CompareOrdinal(Convert.ToHexString(after.ServerTimestampData), Convert.ToHexString(all.ServerTimestampData)) > 0);
            Assert.Equal(eResultStatus.Error, (await Post("SyncV2/Push", new PushParameters())).Status);
        }

        [Fact]
        public async Task Patients_AreImportedSharedAndMergedFromWhatWasPushed()
        {
            LoginItem anne = await Register("anne@example.fr"), bea = await Register("bea@example.fr");
            var device = new { AuthorId = anne.UserId, DeviceId = Guid.NewGuid() };
            Patient kept = NewPatient(anne, "Durand"), twin = NewPatient(anne, "Durand");
            twin.TelFixe = "0102030405";
            await Post("Patient/Push", new { Context = device, Items = new[] { kept, twin } });
            await Post("Evenement/Push", new { Context = device, Items = new[] { NewEvent(anne, twin.PatientId, "pansement") } });

            var login = new LoginViewModel { Login = "anne@example.fr", Password = Password };
            Assert.Equal(2, (await Post<Patient[]>("Patient/GetPatientsToImport", login)).Data.Length);
            Assert.Equal(eResultStatus.PasswordError, (await Post<Patient[]>("Patient/GetPatientsToImport", new LoginViewModel { Login = login.Login, Password = "x" })).Status);
            await Post("Patient/ConfirmImport", new { _authorId = anne.UserId, _patientIds = new[] { kept.PatientId } });
            Assert.Equal(twin.PatientId, Assert.Single((await Post<Patient[]>("Patient/GetPatientsToImport", login)).Data).PatientId);

            Guid shareId = (await Post<Guid>("Patient/SharePatients", new { _authorId = anne.UserId, _patientIds = new[] { kept.PatientId } })).Data;
            Assert.NotEqual(Guid.Empty, shareId);
            var shared = new { _authorId = bea.UserId, _partageId = shareId };
            Assert.Equal(kept.PatientId, Assert.Single((await Post<Patient[]>("Patient/GetSharedPatients", shared)).Data).PatientId);
            await Post("Patient/ConfirmSharing", new { _authorId = bea.UserId, _patientIds = new[] { kept.PatientId } });
            Assert.Empty((await Post<Patient[]>("Patient/GetSharedPatients", shared)).Data);
            Assert.Equal(eResultStatus.Error, (await Post<Patient[]>("Patient/GetSharedPatients", new { _authorId = bea.UserId, _partageId = Guid.NewGuid() })).Status);
            Assert.Equal(Guid.Empty, (await Post<Guid>("Patient/SharePatients", new { _authorId = bea.UserId, _patientIds = new[] { kept.PatientId } })).Data);
            Assert.True((await Post("Patient/ShareQrCodeMark", new { _qrCodeId = shareId, _auteurId = anne.UserId, _emailDest = "doc@example.fr", _mark = eSoftwareMark.AlbuSoins, _toNurse = false })).IsSuccess);

            Assert.True((await Post("Patient/MergePatients", new { _authorId = anne.UserId, _fusions = new[] { new MergePatientParameters(kept.PatientId, twin.PatientId) } })).IsSuccess);
            var pulled = (await Post<PatientPullInfo>("Patient/GetPullDatas", new { Context = device })).Data.Items.ToList();
            Assert.Equal(eSyncStatus.Deleted, pulled.Single(p => p.PatientId == twin.PatientId).SyncStatus);
            Assert.Equal("0102030405", pulled.Single(p => p.PatientId == kept.PatientId).TelFixe);
            var moved = (await Post<PagedPullInfo<Evenement>>("Evenement/GetPullDatas", new { Context = new { device.AuthorId, device.DeviceId, PatientId = kept.PatientId } })).Data;
            Assert.Equal(kept.PatientId, Assert.Single(moved.Items).PatientId);
        }

        [Fact]
        public async Task Print_ExportsTheChosenEventsAsAOnePagePdf()
        {
            LoginItem anne = await Register("anne@example.fr");
            var device = new { AuthorId = anne.UserId, DeviceId = Guid.NewGuid() };
            Patient patient = NewPatient(anne, "Durand");
            Evenement chosen = NewEvent(anne, patient.PatientId, "pansement (jambe)"), left = NewEvent(anne, patient.PatientId, "prise de sang");
            await Post("Patient/Push", new { Context = device, Items = new[] { patient } });
            await Post("Evenement/Push", new { Context = device, Items = new[] { chosen, left } });

            Guid pdfId = (await Post<Guid>("Print/ExportTimelineMark", new { _patient = patient.PatientId, _auteur = anne.UserId, _events = new[] { chosen.Id }, _mark = eSoftwareMark.AlbuSoins })).Data;
            var response = await http.GetAsync($"Print/DownloadExport?pdfId={pdfId}");
            Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
            string pdf = Encoding.Latin1.GetString(await response.Content.ReadAsByteArrayAsync());
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.Contains("pansement \\(jambe\\)", pdf);
            Assert.DoesNotContain("prise de sang", pdf);
            int xref = int.Parse(pdf.Substring(pdf.LastIndexOf("startxref") + 10).Split('\n')[0]);
            string[] table = pdf.Substring(xref).Split('\n');
            Assert.Equal("xref", table[0]);
            for (int i = 1; i <= 5; i++)
                Assert.StartsWith($"{i} 0 obj", pdf.Substring(int.Parse(table[2 + i].Substring(0, 10))));

            Assert.Equal(eResultStatus.Error, (await Post("Print/DownloadExport?pdfId=" + Guid.NewGuid(), null)).Status);
            Assert.Equal(eResultStatus.Error, (await Post("Print/ExportTimelineMark", new { _patient = patient.PatientId, _auteur = anne.UserId, _events = new Guid[0] })).Status);
        }

        [Fact]
        public async Task Dump_KeepsTheSentFilesAndGivesThemBack()
        {
            string password = (await Post<string>("Dump/GetPassword", null)).Data;
            Assert.False(string.IsNullOrEmpty(password));
            Assert.Equal(password, (await Post<string>("Dump/GetRestorePassword", null)).Data);
            var ids = new { _userId = Guid.NewGuid(), _deviceId = Guid.NewGuid() };
            Assert.Equal(eResultStatus.Error, (await Post("Dump/GetDump", ids)).Status);

            byte[] content = Encoding.UTF8.GetBytes("contenu chiffré");
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var entry = archive.CreateEntry("albusoins.db3").Open())
                entry.Write(content, 0, content.Length);
            var send = new MultipartFormDataContent { Part(ids._userId, "_userId") };
            send.Add(FilePart(zip.ToArray()), "file", "albusoins.db3");
            Assert.True((await Post("Dump/Send", send)).IsSuccess);
            var notZip = new MultipartFormDataContent { Part(ids._userId, "_userId") };
            notZip.Add(FilePart(content), "file", "albusoins.db3");
            Assert.Equal(eResultStatus.Error, (await Post("Dump/Send", notZip)).Status);

            DumpFile kept = Assert.Single((await Post<DumpFile[]>("Dump/GetDump", ids)).Data);
            Assert.Equal("albusoins.db3", kept.FileName);
            Assert.Equal(content, kept.Content);
        }
    }
}
