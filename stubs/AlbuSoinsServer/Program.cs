// Stand-in for the real AlbuSoins sync server, which can't be had here. It serves the routes the
// app calls (RemoteManager.cs, Synchro/*Synchronizer.cs, SynchronizerV2.cs) under /v4.0.8/, on the
// framework's own web server (Kestrel) bound to 127.0.0.1, with data kept in memory:
//     dotnet run --project stubs/AlbuSoinsServer -- 5080
// then point the app at it with ALBUSOINS_SERVER_URL=http://127.0.0.1:5080. This file starts the
// server and routes `/v4.0.8/{controller}/{action}[/{id}]` to the controllers, which implement
// 004's, 003's and 008's controller interfaces, and writes their answers (Results.cs). Tests start
// it in-process with Program.StartAsync(0).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Mvc;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.Mobile.WebApi;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Synchro.Auteur;
using Traitement = Selvolia.Medical.AlbuSoinsV2.Synchro.Traitement;

namespace AlbuSoinsServer
{
    public static class Program
    {
        /// <summary>The path the app's NetworkHelper.GetServerAddress() appends to the server address.</summary>
        public const string BasePath = "/v4.0.8/";

        public static async Task<int> Main(string[] args)
        {
            int port = 5080;
            if (args.Length > 0 && (!int.TryParse(args[0], out port) || port < 0 || port > 65535))
            {
                Console.Error.WriteLine("usage: AlbuSoinsServer [port]   (default 5080; 0 picks a free port)");
                return 2;
            }
            await using (RunningServer server = await StartAsync(port, Console.Error.WriteLine))
            {
                Console.WriteLine($"AlbuSoins server stand-in listening on {server.BaseUrl} (data in memory; Ctrl+C stops it)");
                Console.WriteLine($"Point the app at it: ALBUSOINS_SERVER_URL={server.Address.ToString().TrimEnd('/')}");
                await server.WaitForShutdownAsync();
            }
            return 0;
        }

        /// <summary>
        /// Starts a server on 127.0.0.1:_port (0: a free port) with empty state; dispose it to stop.
        /// _log, when given, receives one line per request.
        /// </summary>
        public static async Task<RunningServer> StartAsync(int _port, Action<string> _log = null)
        {
            var state = new ServerState();
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(options =>
            {
                options.Listen(IPAddress.Loopback, _port);
                options.Limits.MaxRequestBodySize = 256 * 1024 * 1024;
            });
            var app = builder.Build();
            var routes = Routes();
            app.Map(BasePath + "{controller}/{action}/{id?}", async http =>
            {
                string route = $"{http.Request.RouteValues["controller"]}/{http.Request.RouteValues["action"]}";
                if (!routes.TryGetValue(route, out var handler))
                {
                    _log?.Invoke($"{http.Request.Method} {http.Request.Path} -> 404");
                    http.Response.StatusCode = StatusCodes.Status404NotFound;
                    return;
                }
                object result;
                try
                {
                    result = await handler(await Call.ReadAsync(http, state));
                }
                catch (Exception e)
                {
                    // A request the server can't read (or a fault here) is answered in the envelope, as an error.
                    _log?.Invoke(e.ToString());
                    result = EnvelopeResult.Fail($"{route} : {e.Message}");
                }
                _log?.Invoke($"{http.Request.Method} {http.Request.Path}{http.Request.QueryString} -> {(result as EnvelopeResult)?.Status.ToString() ?? "file"}");
                await ((IResponseWriter)result).WriteAsync(http.Response);
            });
            await app.StartAsync();
            return new RunningServer(app, new Uri(app.Urls.First().TrimEnd('/') + "/"), state);
        }

        /// <summary>
        /// "Controller/Action" → handler: reads the arguments by the names the app sends and calls
        /// the controller through its interface.
        /// </summary>
        static Dictionary<string, Func<Call, Task<object>>> Routes()
        {
            var routes = new Dictionary<string, Func<Call, Task<object>>>(StringComparer.OrdinalIgnoreCase);
            void On(string _route, Func<Call, Task<ActionResult>> _handler) => routes[_route] = async c => await _handler(c);
            void OnNow(string _route, Func<Call, ActionResult> _handler) => routes[_route] = c => Task.FromResult<object>(_handler(c));

            IAccountController Account(Call c) => new AccountController(c);
            On("Account/Login", c => Account(c).Login(c.Whole<LoginViewModel>()));
            OnNow("Account/RegisterAccount", c => Account(c).RegisterAccount(c.Arg<string>("_email"), c.Arg<string>("_password"), c.Arg<string>("_firstName"),
                c.Arg<string>("_name"), c.Arg<string>("_phone"), c.Arg<int>("_infCount"), c.Arg<eCustomerType>("_customerType"), c.Arg<eSubSoftwareMark>("_subSoftwareMark")));
            OnNow("Account/SendPasswordArd", c => Account(c).SendPasswordArd(c.Arg<string>("login")));

            IPatientController Patient(Call c) => new PatientController(c);
            On("Patient/GetPatientsToImport", c => Patient(c).GetPatientsToImport(c.Whole<LoginViewModel>()));
            On("Patient/ConfirmImport", c => Patient(c).ConfirmImport(c.Arg<Guid>("_authorId"), c.Arg<List<Guid>>("_patientIds")));
            On("Patient/SharePatients", c => Patient(c).SharePatients(c.Arg<Guid>("_authorId"), c.Arg<List<Guid>>("_patientIds")));
            On("Patient/GetSharedPatients", c => Patient(c).GetSharedPatients(c.Arg<Guid>("_authorId"), c.Arg<Guid>("_partageId")));
            On("Patient/ConfirmSharing", c => Patient(c).ConfirmSharing(c.Arg<Guid>("_authorId"), c.Arg<List<Guid>>("_patientIds")));
            On("Patient/MergePatients", c => Patient(c).MergePatients(c.Arg<Guid>("_authorId"), c.Arg<List<MergePatientParameters>>("_fusions")));
            On("Patient/ShareQrCodeMark", c => Patient(c).ShareQrCodeMark(c.Arg<Guid>("_qrCodeId"), c.Arg<Guid>("_auteurId"), c.Arg<string>("_emailDest"),
                c.Arg<eSoftwareMark>("_mark"), c.Arg<bool>("_toNurse")));

            // V1 sync: the app names the arguments Context and Items (the interfaces' _context and _discharges).
            void Sync<TEntity, TDischarge>(Func<Call, ISyncController<V1SyncContext, TEntity, TDischarge>> _controller)
            {
                string entity = typeof(TEntity).Name;
                On(entity + "/GetPullDatas", c => _controller(c).GetPullDatas(c.Arg<V1SyncContext>("Context")));
                On(entity + "/Discharge", c => _controller(c).Discharge(c.Arg<V1SyncContext>("Context"), c.Arg<List<TDischarge>>("Items")));
                On(entity + "/Push", c => _controller(c).Push(c.Arg<V1SyncContext>("Context"), c.Arg<List<TEntity>>("Items")));
            }
            Sync(c => new SyncController<Auteur, TSDischarge>(c, false));
            Sync(c => new PatientSyncController(c));
            Sync(c => new SyncController<Constante, Discharge>(c, false));
            Sync(c => new SyncController<Soin, Discharge>(c, false));
            Sync(c => new SyncController<Evenement, Discharge>(c, true));
            Sync(c => new MediaController(c));
            Sync(c => new SyncController<Wound, Discharge>(c, true));
            Sync(c => new SyncController<Traitement, TSDischarge>(c, true));
            Sync(c => new SyncController<Error, Discharge>(c, true));

            IMediaController Media(Call c) => new MediaController(c);
            routes["Media/Download"] = async c => await Media(c).Download(c.Arg<Guid>("id"));
            // The image loader's url for photos (PathHelper.cs); the same bytes.
            routes["Media/DownloadImage"] = routes["Media/Download"];
            On("Media/Upload", c => Media(c).Upload());

            Selvolia.Medical.AlbuSoinsV2.Objects.ISyncController SyncV2(Call c) => new SyncV2Controller(c);
            OnNow("SyncV2/Pull", c => SyncV2(c).Pull(c.Whole<SyncParameters>()));
            OnNow("SyncV2/Push", c => SyncV2(c).Push(c.Whole<PushParameters>()));

            IPrintController Print(Call c) => new PrintController(c);
            On("Print/ExportTimelineMark", c => Print(c).ExportTimelineMark(c.Arg<Guid>("_patient"), c.Arg<Guid>("_auteur"), c.Arg<List<Guid>>("_events"), c.Arg<eSoftwareMark>("_mark")));
            On("Print/DownloadExport", c => Print(c).DownloadExport(c.Arg<Guid>("pdfId")));

            OnNow("Dump/GetPassword", c => new DumpController(c).GetPassword());
            OnNow("Dump/GetRestorePassword", c => new DumpController(c).GetRestorePassword());
            On("Dump/Send", c => new DumpController(c).SendAsync());
            OnNow("Dump/GetDump", c => new DumpController(c).GetDump(c.Arg<Guid>("_userId"), c.Arg<Guid>("_deviceId")));
            return routes;
        }
    }

    /// <summary>
    /// A started server: where it listens and what it keeps; dispose it to stop it.
    /// </summary>
    public sealed class RunningServer : IAsyncDisposable
    {
        readonly WebApplication app;

        internal RunningServer(WebApplication _app, Uri _address, ServerState _state)
        {
            app = _app;
            Address = _address;
            State = _state;
        }

        /// <summary>http://127.0.0.1:port/</summary>
        public Uri Address { get; }

        /// <summary>Address + v4.0.8/, what the app's GetServerAddress() gives.</summary>
        public string BaseUrl => new Uri(Address, Program.BasePath).ToString();

        public ServerState State { get; }

        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public async ValueTask DisposeAsync()
        {
            await app.StopAsync();
            await app.DisposeAsync();
        }
    }
}
