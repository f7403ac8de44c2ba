/*
 * Wraps an HTTP body so that uploads report progress. The wrapper copies the inner content's
 * headers, reads the inner stream during serialization, and after each write calls the callback
 * with the bytes sent so far and the total.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Sends another content in blocks of _bufferSize bytes, telling after each block how many
    /// bytes went out of how many.
    /// </summary>
    public class ProgressableStreamContent : HttpContent
    {
        readonly HttpContent content;
        readonly int bufferSize;
        readonly Action<long, long> progress;

        public ProgressableStreamContent(HttpContent _content, int _bufferSize, Action<long, long> _progress)
        {
            content = _content;
            bufferSize = _bufferSize;
            progress = _progress;
            // Copying the headers keeps the inner content's type and length on the request.
            foreach (var header in _content.Headers)
                Headers.TryAddWithoutValidation(header.Key, header.Value);
        }

        protected override async Task SerializeToStreamAsync(Stream _stream, TransportContext _context)
        {
            byte[] buffer = new byte[bufferSize];
            using (Stream input = await content.ReadAsStreamAsync())
            {
                // The total is -1 when the stream cannot seek.
                long total = input.CanSeek ? input.Length : -1;
                long sent = 0;
                int read;
                // For example, 2500 bytes with a 1024-byte buffer report 1024, then 2048, then
                // 2500, each of 2500.
                while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    await _stream.WriteAsync(buffer, 0, read);
                    sent += read;
                    progress?.Invoke(sent, total);
                }
            }
        }

        protected override bool TryComputeLength(out long _length)
        {
            // Returns false when the inner content has no Content-Length.
            _length = content.Headers.ContentLength ?? -1;
            return _length >= 0;
        }

        protected override void Dispose(bool _disposing)
        {
            // The wrapper owns the inner content and disposes of it along with itself.
            if (_disposing)
                content.Dispose();
            base.Dispose(_disposing);
        }
    }
}
