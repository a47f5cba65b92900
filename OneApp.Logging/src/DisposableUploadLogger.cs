namespace OneApp.Logging
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// A <see cref="DisposableLogger"/> that uploads its lines with an HTTP PUT to
    /// "{baseUri}/{fileName}.{fileExtension}" when flushed, before they are dropped.
    /// </summary>
    public abstract class DisposableUploadLogger : DisposableLogger
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DisposableUploadLogger));
        private readonly string _baseUri;
        private readonly string _fileName;
        private readonly string _fileExtension;
        private readonly DateTime _created = DateTime.Now;

        protected DisposableUploadLogger(string baseUri, string fileName, string fileExtension)
        {
            _baseUri = baseUri;
            _fileName = fileName;
            _fileExtension = fileExtension;
        }

        /// <summary>
        /// Whether the uploaded file's name ends with the time the logger was created.
        /// </summary>
        public bool IncludeTimeStamp { get; set; } = true;

        protected override async Task FlushLogAsync()
        {
            if (LogLines.Any())
            {
                try
                {
                    var uri = GetUriPath();
                    using var client = CreateHttpClient(uri);
                    using var content = GetHttpContent();
                    using var response = await client.PutAsync(uri, content);
                    if (!response.IsSuccessStatusCode)
                    {
                        _logger.Warn($"Uploading log failed: {(int)response.StatusCode} {response.ReasonPhrase}");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Warn(ex, "Uploading log failed");
                }
            }

            await base.FlushLogAsync();
        }

        protected virtual Uri GetUriPath()
        {
            var fileName = IncludeTimeStamp ? $"{_fileName}_{_created:yyyyMMdd-HHmmss}" : _fileName;
            return new Uri($"{_baseUri.TrimEnd('/')}/{fileName}.{_fileExtension}");
        }

        protected virtual HttpContent GetHttpContent()
        {
            return new StringContent(string.Join(Environment.NewLine, LogLines));
        }

        protected virtual HttpClient CreateHttpClient(Uri uriPath)
        {
            return new HttpClient();
        }
    }
}
