using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using OneApp.Core.Interfaces.Http;
using OneApp.Logging;
using OneApp.Sources.Dlna.Managers.Interfaces;
using OneApp.Sources.Dlna.Models;

namespace OneApp.Sources.Dlna.Managers
{
    /// <summary>
    /// Browses a home media server with the UPnP ContentDirectory Browse action (SOAP over HTTP) and
    /// turns the DIDL-Lite result into containers and items.
    /// </summary>
    public class SimpleContentBrowser : IContentBrowser
    {
        private const string DefaultServiceType = "urn:schemas-upnp-org:service:ContentDirectory:1";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SimpleContentBrowser));

        private readonly IHttpRequestExecutor _httpRequestExecutor;

        public SimpleContentBrowser(IHttpRequestExecutor httpRequestExecutor)
        {
            _httpRequestExecutor = httpRequestExecutor;
        }

        /// <summary>
        /// The number of children asked for in one request; 0 asks the server for all of them.
        /// </summary>
        public int MaxItemReturnedPerRequest { get; set; }

        /// <summary>
        /// url is the ContentDirectory control URL. Returns null when the request or its answer
        /// fails, an empty list when the container has no children.
        /// </summary>
        public async Task<ICollection<MediaObject>> GetTreeAsync(
            Uri url,
            string serviceType = null,
            string objectId = "0",
            int startIndex = 0,
            CancellationToken cancellationToken = default)
        {
            serviceType ??= DefaultServiceType;
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(CreateBrowseEnvelope(serviceType, objectId, startIndex), Encoding.UTF8, "text/xml")
                };
                request.Headers.Add("SOAPAction", $"\"{serviceType}#Browse\"");

                using var response = await _httpRequestExecutor.SendAsync(request, cancellationToken: cancellationToken).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    _logger.Warn($"Browse of {objectId} failed; status={response.StatusCode}");
                    return null;
                }

                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return ParseBrowseResponse(body, url);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"Browse of {objectId} at {url} failed");
                return null;
            }
        }

        private string CreateBrowseEnvelope(string serviceType, string objectId, int startIndex)
            => "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
               "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
               "<s:Body>" +
               $"<u:Browse xmlns:u=\"{SecurityElement.Escape(serviceType)}\">" +
               $"<ObjectID>{SecurityElement.Escape(objectId ?? MediaObject.RootContentId)}</ObjectID>" +
               "<BrowseFlag>BrowseDirectChildren</BrowseFlag>" +
               "<Filter>*</Filter>" +
               $"<StartingIndex>{startIndex}</StartingIndex>" +
               $"<RequestedCount>{MaxItemReturnedPerRequest}</RequestedCount>" +
               "<SortCriteria></SortCriteria>" +
               "</u:Browse>" +
               "</s:Body>" +
               "</s:Envelope>";

        /// <summary>
        /// The Result element of the Browse answer holds the DIDL-Lite document as text. Its
        /// containers and items are returned in document order, each remembering the control URL it
        /// was browsed from.
        /// </summary>
        private static ICollection<MediaObject> ParseBrowseResponse(string soapResponse, Uri url)
        {
            var envelope = XDocument.Parse(soapResponse);
            var result = envelope.Descendants().FirstOrDefault(e => e.Name.LocalName == "Result")?.Value;
            if (string.IsNullOrWhiteSpace(result))
                return new List<MediaObject>();

            var didl = XDocument.Parse(result);
            var mediaObjects = new List<MediaObject>();
            foreach (var element in didl.Root?.Elements() ?? Enumerable.Empty<XElement>())
            {
                MediaObject mediaObject = element.Name.LocalName switch
                {
                    "container" => MediaContainer.Create(element),
                    "item" => MediaItem.Create(element),
                    _ => null
                };

                if (mediaObject == null)
                    continue;

                mediaObject.ContentUri = url;
                mediaObjects.Add(mediaObject);
            }

            return mediaObjects;
        }
    }
}
