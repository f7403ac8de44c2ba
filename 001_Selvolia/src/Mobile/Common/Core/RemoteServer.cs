/*
 * Sends requests to a server whose base address comes from a subclass and turns replies into typed
 * results. Every call goes through ExecuteCore, which builds JSON or caller-supplied content,
 * resolves the relative URL, sends a GET or POST through one shared HttpClient, rejects any status
 * but 200 and hands the response to a reader. ExecuteWithReconnection reads a ResultBase status on
 * top of that and, when the session is lost, logs in again through the subclass before resending.
 * Uploads zip each file and stream it in a multipart form while reporting progress.
 */
using I18NPortable;
using Newtonsoft.Json;
using Selvolia.Data.Entity;
using Selvolia.Medical.Server;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;


namespace Selvolia.Mobile.Common.Core
{
    public abstract class RemoteServer<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        #region Fields and properties

        protected abstract String BaseUrl { get; }
        protected abstract eServerRequestingMethod RequestingMethod { get; }
        
        /// <summary>
        /// Created once in the constructor with the default headers and shared by every request, so
        /// changes to it affect all later calls.
        /// </summary>
        public HttpClient HttpClient;

        #endregion

        #region Private methods

        /// <summary>
        /// Turns on automatic GZip and Deflate decompression so readers see plain bodies, and gives
        /// each request a four-minute timeout before the device headers are added.
        /// </summary>
        public RemoteServer(TFactory _factory) : base(_factory)
        {
            HttpClientHandler handler = new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };
            HttpClient = new HttpClient(handler);
            HttpClient.Timeout = TimeSpan.FromMinutes(4);
            AddHeaderInfos(HttpClient);
        }

        protected virtual void AddHeaderInfos(HttpClient _client)
        {
            string strOsType = Factory.DeviceManager.Platform == eMobilePlatform.Android ? "Android" : "iOS";
            _client.DefaultRequestHeaders.Add("OSType", strOsType);

            // OSVersion - > "MOBILE SDK 22"
            string strOsVersion = Factory.DeviceManager.GetSystemVersion();
            _client.DefaultRequestHeaders.Add("OSVersion", strOsVersion);

            // "XX.YY.Z" e.g. "V10.11.01"
            string strAppVersion = Factory.DeviceManager.GetAppVersionName();
            _client.DefaultRequestHeaders.Add("ApplicationVersion", strAppVersion);

            // The app name is percent-escaped so the header value keeps to allowed characters; a
            // space, for example, is sent as %20.
            string strEncodedAppName = Uri.EscapeDataString(Factory.AppName);
            _client.DefaultRequestHeaders.Add("ApplicationType", strEncodedAppName);
        }

        private bool httpClientTimeoutSetOnce;
        /// <summary>
        /// Set after the first passing check, so the trailing-slash test runs once per instance; a
        /// failed check leaves it false and the next call tests again.
        /// </summary>
        private bool baseUrlChecked;

        /// <summary>
        /// Combines the relative URL with BaseUrl by standard Uri rules: a base ending in
        /// ".../api/" with "items" gives ".../api/items", while ".../api" would drop "api" and give
        /// ".../items".
        /// </summary>
        public Uri Resolve(string _relativeUrl)
        {
            if (!baseUrlChecked && !BaseUrl.EndsWith("/"))
            {
                throw new FormatException("L'url de base doit terminer par un /");
            }
            baseUrlChecked = true;

            return new Uri(new Uri(BaseUrl), _relativeUrl);
        }

        /// <summary>
        /// Runs one request: turns _parameters into content, resolves the URL, sends it with the
        /// given or default method, checks the status and passes the response to _reader. An
        /// explicit _requestMethod overrides RequestingMethod; a null _token sends without
        /// cancellation.
        /// </summary>
        private async Task<T> ExecuteCore<T>(string _url, object _parameters, Func<HttpResponseMessage, Task<T>> _reader,
            eServerRequestingMethod? _requestMethod = null, System.Threading.CancellationToken? _token = null) where T : class
        {
            HttpContent content = null;
            bool diposeContent = false;
            string contentStr = null;
            try
            {
                #region ParametersToContent
                if (_parameters != null)
                {
                    // Caller-supplied HttpContent is sent as is and not disposed here; only
                    // content built from serialized parameters is disposed in the finally block.
                    if (_parameters is HttpContent http)
                    {
                        content = http;
                    }
                    else
                    {
                        contentStr = JsonConvert.SerializeObject(_parameters, new JsonSerializerSettings()
                        {
                            DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
                        });
                        content = new StringContent(contentStr, Encoding.UTF8, "application/json");
                        diposeContent = true;
                    }
                }
                #endregion

                #region Ajout concrêt de la requête et réponse
                string url = Resolve(_url).ToString();
                HttpResponseMessage response = null;

                eServerRequestingMethod serverRequestingMethod = _requestMethod != null ? _requestMethod.Value : RequestingMethod;
                switch (serverRequestingMethod)
                {
                    case eServerRequestingMethod.Get:
                        {
                            // For GET the parameters become a query string instead of a body, so
                            // any JSON content built above is not sent.
                            url += FormatParameters(_parameters);
                            if (_token != null)
                            {
                                response = await HttpClient.GetAsync(url, _token.Value);
                            }
                            else
                            {
                                response = await HttpClient.GetAsync(url);
                            }
                            break;
                        }
                    case eServerRequestingMethod.Post:
                        {
                            if (_token != null)
                            {
                                response = await HttpClient.PostAsync(url.ToString(), content, _token.Value);
                            }
                            else
                            {
                                response = await HttpClient.PostAsync(url.ToString(), content);
                            }
                            break;
                        }
                    default:
                        throw new InvalidEnumException<eServerRequestingMethod>(serverRequestingMethod);
                }
                #endregion

                #region Contrôle de la réponse
                // Only 200 OK counts as success; any other code, including other 2xx codes such as
                // 204, throws a WebException carrying the status, URL and response body.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new WebException(String.Format("Erreur {0} lors de l'appel à l'url {1} : {2}",
                        response.StatusCode, url, await response.Content.ReadAsStringAsync()));
                }
                #endregion

                #region Effectue la lecture du résultat
                T result = await _reader(response);
                return result;
                #endregion
            }
            finally
            {
                if (diposeContent)
                { content.Dispose(); }
            }
        }

        /// <summary>
        /// Builds a query string from the public properties of _parameters by reflection, joining
        /// name=value pairs with '&amp;' and writing values as their ToString text; new { Id = 5,
        /// Name = (string)null } gives "?Id=5&amp;Name=". Null input gives an empty string.
        /// </summary>
        private string FormatParameters(object _parameters)
        {
            if (_parameters != null)
            {
                var props = _parameters.GetType().GetProperties().Select(x => x.Name + "=" + (x.GetValue(_parameters, null)?.ToString())).ToArray();
                var propsText = String.Join("&", props);
                return "?" + propsText;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the whole body as text and deserializes it into T with _settings, or the
        /// serializer's defaults when it is null; the request uses the class's default
        /// RequestingMethod.
        /// </summary>
        public async Task<T> ExecuteWithJsonResult<T>(string _url, object _parameters, JsonSerializerSettings _settings = null, System.Threading.CancellationToken? _token = null) where T : class
        {
            return await ExecuteCore(_url, _parameters, async response => {

                using (StreamReader sr = new StreamReader(await response.Content.ReadAsStreamAsync()))
                {
                    T resultat = JsonConvert.DeserializeObject<T>(sr.ReadToEnd(), _settings);
                    return resultat;
                }

            }, _token: _token);
        }

        /// <summary>
        /// Success and Warning return the result, Error throws with the server's message, and
        /// Disconnected starts a login through Reconnection. A login ending in BadLogin,
        /// Disconnected or Error calls OnReconnectionBadLogin and returns null, so callers must
        /// handle a null result.
        /// </summary>
        public async Task<T> ExecuteWithReconnection<T>(string _url, object _parameters, System.Threading.CancellationToken? _token = null)
            where T : ResultBase
        {
            T result = await ExecuteWithJsonResult<T>(_url, _parameters, _token: _token);

            switch (result.Status)
            {
                case eResultStatus.Success:
                case eResultStatus.Warning:
                    {
                        return result;
                    }
                case eResultStatus.Disconnected:
                    {
                        ResultBase loginResult = await Reconnection(_token);
                        if (loginResult.Status == eResultStatus.Success)
                        {
                            // After a successful login the same URL, parameters and token are sent
                            // again through this method, so the retry goes through the same status
                            // handling.
                            return await this.ExecuteWithReconnection<T>(_url, _parameters, _token);
                        }
                        else if (loginResult.Status == eResultStatus.BadLogin
                            || loginResult.Status == eResultStatus.Disconnected
                            || loginResult.Status == eResultStatus.Error)
                        {
                            this.OnReconnectionBadLogin();
                            return null;
                        }
                        else
                        { throw new NotSupportedException($"Reconnexion impossible à l'url {_url}. LoginResult status = {loginResult.Status}. Synchronisation arrêtée..."); }
                    }
                case eResultStatus.Error:
                    {
                        throw new Exception(result.Error);
                    }
                default:
                    throw new InvalidEnumException<eResultStatus>(result.Status);
            }
        }

        public abstract Task<ResultBase> Reconnection(System.Threading.CancellationToken? _token = null);
        public abstract void OnReconnectionBadLogin();

        /// <summary>
        /// Sends no parameters, so a GET gets no query string and a POST no body; _requestMethod
        /// can override the default method, and no cancellation token is passed.
        /// </summary>
        public async Task<byte[]> Download(string _url, eServerRequestingMethod? _requestMethod = null)
        {
            byte[] result = await ExecuteCore(_url, null, async response => {
                return await response.Content.ReadAsByteArrayAsync();
            }, _requestMethod);

            return result;
        }

        /// <summary>
        /// Sends each file in its own multipart request, one after another, repeating every _params
        /// entry in each; the file is always zipped first, and progress text appears only when
        /// updateWaitingDialog is true.
        /// </summary>
        public async Task BuildContentAndUploadFiles(string _url, string[] _files, Dictionary<string, object> _params, bool _compressed, bool updateWaitingDialog)
        {
            foreach (var file in _files)
            {
                using (var mpc = new MultipartFormDataContent())
                {
                    #region Ajout les autres paramètres dans le multipart
                    foreach (var item in _params)
                    {
                        // Each value is JSON-serialized, so a string value abc is sent as "abc"
                        // with quotes.
                        var content = new StringContent(JsonConvert.SerializeObject(item.Value), Encoding.UTF8, "application/json");

                        content.Headers.Add("Content-Disposition", $"form-data; name=\"{item.Key}\"");
                        mpc.Add(content);
                    }
                    #endregion

                    #region Ajout le fichier dans le multipart
                    if (updateWaitingDialog)
                    { Factory.UIHelper.WaitingManager.Update("common_report_dump_compress".Translate()); }
                    var strContent = new StreamContent(CompressFile(file));

                    strContent.Headers.Add("Content-Type", "application/octet-stream");

                    strContent.Headers.Add("Content-Disposition", $"form-data; name=\"file\"; filename=\"{Path.GetFileName(file)}\"");
                    mpc.Add(strContent, "file", Path.GetFileName(file));
                    #endregion

                    string previousMessage = null;
                    // The callback gets the sent and total byte counts; the text goes to the
                    // dialog only when it differs from the previous one, so callbacks that format
                    // to the same sizes do not refresh it.
                    var progress = new ProgressableStreamContent(mpc, 1024 * 50, (part, total) =>
                    {
                        if (updateWaitingDialog)
                        {
                            string strUpdate = "common_report_dump_progress".Translate(part.ConvertToByteSize(), total.ConvertToByteSize());
                            if (previousMessage != strUpdate)
                            {
                                Factory.UIHelper.WaitingManager.Update(strUpdate);
                                previousMessage = strUpdate;
                            }
                        }
                    });

                    // Goes through ExecuteWithReconnection, so a Disconnected reply leads to login
                    // and a resend; the multipart content is disposed by the using block, not by
                    // ExecuteCore.
                    await Upload(_url, progress);
                }
            }
        }

        /// <summary>
        /// Writes the file into a single zip entry named after the file, with optimal compression,
        /// inside a new MemoryStream that is rewound before it is returned.
        /// </summary>
        private MemoryStream CompressFile(string _filePath)
        {
            MemoryStream strResult = new MemoryStream();
            // leaveOpen true keeps the MemoryStream usable after the archive is disposed; the
            // archive must be disposed first so the zip is complete before the stream is read.
            using (ZipArchive archive = new ZipArchive(strResult, ZipArchiveMode.Create, true))
            {
                using (BinaryWriter writer = new BinaryWriter(archive.CreateEntry(Path.GetFileName(_filePath), CompressionLevel.Optimal).Open()))
                {
                    using (FileStream fileStream = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        fileStream.CopyTo(writer.BaseStream);
                    }
                }
            }
            strResult.Seek(0, SeekOrigin.Begin);
            return strResult;
        }

        public async Task Upload(string _url, HttpContent _content)
        {
            await ExecuteWithReconnection<ResultBase>(_url, _content);
        }

        /// <summary>
        /// The ResultBase is discarded, but an Error status still throws and a failed login still
        /// calls OnReconnectionBadLogin.
        /// </summary>
        public async Task GetResult(string _url, object _parameters)
        {
            await ExecuteWithReconnection<ResultBase>(_url, _parameters);
        }

        public async Task<ItemResult<T>> GetItem<T>(string _url, object _parameters, System.Threading.CancellationToken? _token = null)
        {
            return await ExecuteWithReconnection<ItemResult<T>>(_url, _parameters, _token);
        }

        #endregion
    }
}
