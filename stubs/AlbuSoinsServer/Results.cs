// Stand-in for the real AlbuSoins sync server: the answers its controllers give. 004's controller
// interfaces return System.Web.Mvc.ActionResult / FileContentResult, which are empty placeholders
// (008 src/System/Web/Mvc/ActionResult.cs); these subclasses carry the JSON envelope the app reads
// ({Status, Error, Message, IsSuccess, Data}, Newtonsoft, enums as numbers) or raw bytes, and the
// routing layer (Program.cs) writes them to the HTTP response, always with status 200.
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace AlbuSoinsServer
{
    /// <summary>
    /// The app's eResultStatus (001 Mobile/Common/Core/Contracts.cs), by value; the server does not
    /// depend on the app, so it keeps its own copy of the numbers.
    /// </summary>
    public enum ResultStatus
    {
        Success = 0,
        Warning = 1,
        Error = 2,
        Disconnected = 3,
        BadLogin = 4,
        LoginError = 5,
        PasswordError = 6,
        ConnectionError = 7,
    }

    /// <summary>The app's eRegistrationResult (001 App/AppEnums.cs), by value.</summary>
    public enum RegistrationResult
    {
        Success = 0,
        InvalidInput = 1,
        LoginAllreadyUsed = 2,
        AccountCreationError = 3,
    }

    /// <summary>The app's ePasswordLostResult (001 App/AppEnums.cs), by value.</summary>
    public enum PasswordLostResult
    {
        PasswordSent = 0,
        EmailNotFound = 1,
        Error = 2,
        InvalidFormat = 3,
        MicrosoftAccount = 4,
        NoAccount = 5,
    }

    /// <summary>
    /// What the routing layer knows how to send back.
    /// </summary>
    public interface IResponseWriter
    {
        Task WriteAsync(HttpResponse _response);
    }

    /// <summary>
    /// The envelope the app reads as ResultBase / ItemResult&lt;T&gt;.
    /// </summary>
    public sealed class EnvelopeResult : ActionResult, IResponseWriter
    {
        public ResultStatus Status { get; set; }
        public string Error { get; set; }
        public string Message { get; set; }
        public bool IsSuccess { get; set; }
        public object Data { get; set; }

        public static EnvelopeResult Ok(object _data, string _message = null)
            => new EnvelopeResult { Status = ResultStatus.Success, IsSuccess = true, Data = _data, Message = _message };

        /// <summary>Done in part: the app carries on (Warning is not an error for it).</summary>
        public static EnvelopeResult Warning(object _data, string _message)
            => new EnvelopeResult { Status = ResultStatus.Warning, Data = _data, Message = _message };

        /// <summary>Refused: the app throws an exception carrying _error.</summary>
        public static EnvelopeResult Fail(string _error)
            => new EnvelopeResult { Status = ResultStatus.Error, Error = _error, Message = _error };

        /// <summary>A login refusal (LoginError, PasswordError): Error stays null, as the app's login screen expects.</summary>
        public static EnvelopeResult Refused(ResultStatus _status, string _message)
            => new EnvelopeResult { Status = _status, Message = _message };

        public Task WriteAsync(HttpResponse _response)
        {
            _response.StatusCode = StatusCodes.Status200OK;
            _response.ContentType = "application/json; charset=utf-8";
            return _response.WriteAsync(JsonConvert.SerializeObject(this), Encoding.UTF8);
        }
    }

    /// <summary>
    /// A file sent as it is (the exported PDF).
    /// </summary>
    public sealed class BytesResult : ActionResult, IResponseWriter
    {
        public BytesResult(byte[] _bytes, string _contentType, string _fileName = null)
        {
            Bytes = _bytes ?? new byte[0];
            ContentType = _contentType;
            FileName = _fileName;
        }

        public byte[] Bytes { get; }
        public string ContentType { get; }
        public string FileName { get; }

        public Task WriteAsync(HttpResponse _response) => WriteBytes(_response, Bytes, ContentType, FileName);

        internal static async Task WriteBytes(HttpResponse _response, byte[] _bytes, string _contentType, string _fileName)
        {
            _response.StatusCode = StatusCodes.Status200OK;
            _response.ContentType = _contentType;
            _response.ContentLength = _bytes.Length;
            if (_fileName != null)
                _response.Headers["Content-Disposition"] = $"inline; filename=\"{_fileName}\"";
            await _response.Body.WriteAsync(_bytes, 0, _bytes.Length);
        }
    }

    /// <summary>
    /// A media file's bytes (Media/Download); empty when the server has no file for the id.
    /// </summary>
    public sealed class MediaFileResult : FileContentResult, IResponseWriter
    {
        public MediaFileResult(byte[] _bytes)
        {
            Bytes = _bytes ?? new byte[0];
        }

        public byte[] Bytes { get; }

        public Task WriteAsync(HttpResponse _response) => BytesResult.WriteBytes(_response, Bytes, "application/octet-stream", null);
    }
}
