// Stand-in for the real AlbuSoins sync server: one HTTP request as its controllers see it. The app
// POSTs a JSON object whose top-level properties are the action's arguments (Newtonsoft,
// PascalCase, enums as numbers, Guids as strings, byte[] as base64), or multipart forms whose
// non-file parts hold JSON (Media/Upload, Dump/Send); a few GET/POST urls carry the argument in the
// query string (Media/Download?id=, Print/DownloadExport?pdfId=) or the path (Media/Download/{id}).
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AlbuSoinsServer
{
    public sealed class Call
    {
        static readonly JsonSerializer Json = JsonSerializer.CreateDefault();

        Call(ServerState _state)
        {
            State = _state;
        }

        public ServerState State { get; }
        public JObject Body { get; private set; }
        public IFormCollection Form { get; private set; }
        public IQueryCollection Query { get; private set; }
        public string Id { get; private set; }

        public static async Task<Call> ReadAsync(HttpContext _http, ServerState _state)
        {
            var call = new Call(_state) { Query = _http.Request.Query, Id = _http.Request.RouteValues["id"] as string };
            if (_http.Request.HasFormContentType)
            {
                call.Form = await _http.Request.ReadFormAsync();
            }
            else
            {
                string text = await new StreamReader(_http.Request.Body).ReadToEndAsync();
                if (!string.IsNullOrWhiteSpace(text))
                    call.Body = Parse(text) as JObject ?? throw new FormatException("Le corps de la requête n'est pas un objet JSON.");
            }
            return call;
        }

        /// <summary>The whole JSON body as one object (Account/Login, SyncV2/Pull…).</summary>
        public T Whole<T>() => Body == null ? default : Body.ToObject<T>(Json);

        /// <summary>
        /// One argument by name (case-insensitive): a body property, else a query value, a form
        /// field (JSON) or the id in the path; default when absent.
        /// </summary>
        public T Arg<T>(string _name)
        {
            JToken token = Body?.GetValue(_name, StringComparison.OrdinalIgnoreCase);
            if (token == null && Query.TryGetValue(_name, out var query))
                token = new JValue(query.ToString());
            if (token == null && Form != null && Form.TryGetValue(_name, out var field))
                token = Parse(field.ToString());
            if (token == null && Id != null && _name.Equals("id", StringComparison.OrdinalIgnoreCase))
                token = new JValue(Id);
            return token == null || token.Type == JTokenType.Null ? default : token.ToObject<T>(Json);
        }

        /// <summary>A file part's bytes, or null when the form has none by that name.</summary>
        public async Task<byte[]> FileAsync(string _name)
        {
            var file = Form?.Files.GetFile(_name);
            if (file == null)
                return null;
            using (var memory = new MemoryStream())
            {
                await file.CopyToAsync(memory);
                return memory.ToArray();
            }
        }

        /// <summary>Dates stay text, so what the app sent is stored and sent back unchanged.</summary>
        static JToken Parse(string _text)
        {
            using (var reader = new JsonTextReader(new StringReader(_text)) { DateParseHandling = DateParseHandling.None })
            {
                try
                {
                    return JToken.ReadFrom(reader);
                }
                catch (JsonReaderException) when (!_text.TrimStart().StartsWith("{"))
                {
                    // A plain form value rather than JSON.
                    return new JValue(_text);
                }
            }
        }
    }
}
