using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;
using LoginModel = Selvolia.Medical.AlbuSoinsV2.Synchro.LoginViewModel;
using Patient = Selvolia.Medical.AlbuSoinsV2.Objects.Patient;
using ResultBase = Selvolia.Mobile.Common.Core.ResultBase;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The servers the app talks to.
    /// </summary>
    public class RemoteManager
    {
        public RemoteManager(Factory _factory)
        {
            AlbuSoins = new AlbuSoinsRemoteServer(_factory);
        }

        public AlbuSoinsRemoteServer AlbuSoins { get; }
    }

    /// <summary>
    /// The AlbuSoins server: account, patients and sharing, timeline export and support dumps, on
    /// Controller/Action urls under NetworkHelper.GetServerAddress(), JSON bodies sent by POST.
    /// </summary>
    public class AlbuSoinsRemoteServer : RemoteServer<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public AlbuSoinsRemoteServer(Factory _factory)
            : base(_factory)
        {
        }

        protected override string BaseUrl => NetworkHelper.GetServerAddress();

        protected override eServerRequestingMethod RequestingMethod => eServerRequestingMethod.Post;

        /// <summary>
        /// Tells the server which kind of account the requests come from.
        /// </summary>
        public void AddHeaderLoginType(eAppCompteType _loginType)
        {
            HttpClient.DefaultRequestHeaders.Remove("LoginType");
            HttpClient.DefaultRequestHeaders.Add("LoginType", ((int)_loginType).ToString());
        }

        /// <summary>
        /// The answer is handed back whatever its status, so the login screen can tell a wrong
        /// login or password.
        /// </summary>
        public Task<ItemResult<LoginItem>> Login(string _login, string _password, CancellationToken? _token)
        {
            return ExecuteWithJsonResult<ItemResult<LoginItem>>("Account/Login", new LoginModel
            {
                Login = _login,
                Password = _password,
                Mark = Factory.SoftwareMark,
                SubMark = Factory.SubSoftwareMark,
                Platform = Factory.DeviceManager.Platform,
                DeviceId = SettingsHelper.DeviceId
            }, _token: _token);
        }

        /// <summary>
        /// Logs in again with the saved login when the server says the session is gone.
        /// </summary>
        public override async Task<ResultBase> Reconnection(CancellationToken? _token = null)
        {
            return await Login(SettingsHelper.Login, SettingsHelper.Password, _token);
        }

        public override void OnReconnectionBadLogin()
        {
            Factory.UIHelper.RunOnUiThread(() => Factory.Navigator.Disconnect());
        }

        public Task<ItemResult<ePasswordLostResult>> SendPassword(string _login)
        {
            return GetItem<ePasswordLostResult>("Account/SendPasswordArd", new { login = _login });
        }

        public Task<ItemResult<eRegistrationResult>> RegisterAccount(string _email, string _password, string _firstName, string _name, string _phone, int _infCount, eCustomerType _customerType)
        {
            return GetItem<eRegistrationResult>("Account/RegisterAccount", new { _email, _password, _firstName, _name, _phone, _infCount, _customerType, _subSoftwareMark = Factory.SubSoftwareMark });
        }

        public async Task<IEnumerable<Patient>> GetPatientsToImport()
        {
            var result = await GetItem<Patient[]>("Patient/GetPatientsToImport", new LoginModel { Login = SettingsHelper.Login, Password = SettingsHelper.Password, Mark = Factory.SoftwareMark, SubMark = Factory.SubSoftwareMark, Platform = Factory.DeviceManager.Platform, DeviceId = SettingsHelper.DeviceId });
            return result?.Data ?? new Patient[0];
        }

        public Task ConfirmImport(Guid _authorId, IEnumerable<Guid> _patientIds)
        {
            return GetResult("Patient/ConfirmImport", new { _authorId, _patientIds });
        }

        public Task ConfirmSharing(Guid _authorId, IEnumerable<Guid> _patientIds)
        {
            return GetResult("Patient/ConfirmSharing", new { _authorId, _patientIds });
        }

        /// <summary>
        /// The id the receiver scans; Guid.Empty when the server refused.
        /// </summary>
        public async Task<Guid> SharePatients(Guid _authorId, List<Guid> _patientIds)
        {
            var result = await GetItem<Guid>("Patient/SharePatients", new { _authorId, _patientIds });
            return result?.Data ?? Guid.Empty;
        }

        public async Task<IEnumerable<Patient>> GetSharedPatients(Guid _authorId, Guid _partageId)
        {
            var result = await GetItem<Patient[]>("Patient/GetSharedPatients", new { _authorId, _partageId });
            return result?.Data ?? new Patient[0];
        }

        public Task MergePatients(Guid _authorId, List<MergePatientParameters> _fusions)
        {
            return GetResult("Patient/MergePatients", new { _authorId, _fusions });
        }

        /// <summary>
        /// Has the server send the share QR code by e-mail.
        /// </summary>
        public Task ShareQrCode(Guid _qrCodeId, Guid _auteurId, string _emailDest, eSoftwareMark _mark, bool _toNurse)
        {
            return GetResult("Patient/ShareQrCodeMark", new { _qrCodeId, _auteurId, _emailDest, _mark, _toNurse });
        }

        /// <summary>
        /// Has the server build the PDF of the chosen events; gives the PDF's id.
        /// </summary>
        public async Task<Guid> ExportTimeline(Guid _patient, Guid _auteur, Guid[] _events, eSoftwareMark _mark)
        {
            var result = await GetItem<Guid>("Print/ExportTimelineMark", new { _patient, _auteur, _events, _mark });
            return result.Data;
        }

        public string GetExportPdfFullUrl(Guid _pdfId)
        {
            return Resolve("Print/DownloadExport?pdfId=" + _pdfId).ToString();
        }

        public async Task<string> GetDumpPassword()
        {
            return (await GetItem<string>("Dump/GetPassword", null)).Data;
        }

        public async Task<string> GetRestoreDumpPassword()
        {
            return (await GetItem<string>("Dump/GetRestorePassword", null)).Data;
        }

        /// <summary>
        /// Sends each file, zipped; a failed upload throws.
        /// </summary>
        public async Task<ResultBase> SendDump(string[] _files, Guid _userId)
        {
            await BuildContentAndUploadFiles("Dump/Send", _files, new Dictionary<string, object> { { "_userId", _userId } }, true, true);
            return new ResultBase { Status = eResultStatus.Success, IsSuccess = true };
        }

        public Task<ResultBase> GetDump(Guid _userId, Guid _deviceId)
        {
            return ExecuteWithReconnection<ResultBase>("Dump/GetDump", new { _userId, _deviceId });
        }
    }
}
