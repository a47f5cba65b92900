/*
 * Holds what the media server sends back for one request: status, content type, body stream, body
 * length and extra headers. Text bodies are UTF-8 encoded into a memory stream. Stream bodies are
 * used as given, and null is replaced by an empty stream. In both cases ContentLength is read from
 * the stream's Length, so a passed stream must support Length.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace OneApp.Services.MediaServer
{
    public class MediaServerResponse
    {
        public MediaServerResponse(System.Net.HttpStatusCode statusCode, string contentType, string text)
        {
            this.StatusCode = statusCode;
            this.ContentType = contentType;
            this.Result = new MemoryStream(Encoding.UTF8.GetBytes(text));
            this.ContentLength = Result.Length;
            this.Headers = new Dictionary<string, string>();
        }

        public MediaServerResponse(System.Net.HttpStatusCode statusCode, string contentType, Stream stream)
        {
            this.StatusCode = statusCode;
            this.ContentType = contentType;
            this.Result = stream ?? new MemoryStream();
            this.ContentLength = Result.Length;
            this.Headers = new Dictionary<string, string>();
        }

        public System.Net.HttpStatusCode StatusCode { get; set; }
        public Stream Result { get; }
        public long ContentLength { get; set; }
        public string ContentType { get; }
        public IDictionary<string, string> Headers { get; }
    }
}
