/*
 * Talks HTTP to a product's built-in web pages at the IP address held in the supplied ProductInfo:
 * it reads the product's identity data, lists nearby and stored Wi-Fi networks, and posts network
 * and name settings. Each request goes through GetAsync or a hand-built POST. Both add the same
 * browser-like headers via SetupCommonHeaders and are sent by one HttpRequestExecutor. Reading
 * product info and the profile list first sends a multipart registration POST and then GETs a
 * page. Product info is retried by a shared Polly policy and parsed as XML, with a regex fallback.
 * Network lists are pulled from the response text with static regexes in GetSsids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SettingsOnly.Models;
using OneApp.SharedPlatforms.Converters;
using Polly;
using Polly.Retry;

namespace OneApp.SettingsOnly.Models
{
    /// <summary>
    /// Implementation of the settings only product API
    /// </summary>
    public class SettingsOnlyProductApi : ISettingsOnlyProductApi
    {
        /// <summary>
        /// Captures an ssid group and an encryption group for each entry of the network list
        /// response; lazy quantifiers with Singleline let an entry span lines and end at the first
        /// following occurrence of the literal suffix.
        /// </summary>
        private static readonly Regex _networkListRegex = new Regex("(?<ssid>.+?)::\\((?<encryption>.+?)\\)zirgtspghwq", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// Captures the text between an opening and a closing tag as the ssid; there is no
        /// encryption group, so matches from this pattern always fail IsValid when GetSsids
        /// validates.
        /// </summary>
        private static readonly Regex _networkListProfilesRegex = new Regex(@"\<.+?\>(?<ssid>.+?)\<.+?\>", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        /// <summary>
        /// Matches one &lt;value id="..."&gt;text&lt;/value&gt; element whose id is letters only
        /// and whose text runs up to the next '&lt;'; for example &lt;value
        /// id="snum"&gt;123&lt;/value&gt; yields id snum and value 123.
        /// </summary>
        private static readonly Regex _dataListRegex = new Regex(@"<value id=\""(?<id>[a-z]*)\"">(?<value>[^<]*)<\/value>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("SettingsOnlyProductApi");
        private const int RetryDelayMs = 500;
        /// <summary>
        /// With the delay above, a failing product is tried up to 11 times (1 attempt plus 10
        /// retries), 500 ms apart, which is about 5 seconds of waiting before giving up.
        /// </summary>
        private const int MaxNumberOfRetries = 10;
        private readonly AsyncRetryPolicy _retryPolicy;
        private readonly ProductInfo _productInfo;
        private readonly IHttpRequestExecutor _requestExecutor;

        private readonly System.Xml.Serialization.XmlSerializer _settingsOnlyProductInfoSerializer
            = new System.Xml.Serialization.XmlSerializer(typeof(SettingsOnlyProductInfo));

        public SettingsOnlyProductApi(ProductInfo productInfo, IHttpClientFactory clientFactory)
        {
            _productInfo = productInfo;
            _requestExecutor = new HttpRequestExecutor(clientFactory);
            // Retries on any exception type, which is how PerformSettingsOnlyRequestAsync signals
            // a bad status, an empty body or unparsable content; the policy is shared by all calls
            // on this instance.
            _retryPolicy = Policy.Handle<Exception>()
                .WaitAndRetryAsync(MaxNumberOfRetries, _ => TimeSpan.FromMilliseconds(RetryDelayMs));
        }

        private string IpAddress => _productInfo.IpAddress;

        /// <summary>
        /// Async method to get the product info from a settings only product
        /// </summary>
        /// <returns>Returns the <see cref="SettingsOnlyProductInfo"/> or an instance of <see cref="SettingsOnlyProductInfo.Empty"/> if request times out</returns>
        public async Task<SettingsOnlyProductInfo> GetProductInfoAsync()
        {
            try
            {
                // Each retry reruns the whole POST-then-GET sequence, not only the step that
                // failed.
                return await _retryPolicy.ExecuteAsync(PerformSettingsOnlyRequestAsync);
            }
            catch (Exception e)
            {
                // Reached once the policy has used up its retries and rethrown the last exception;
                // callers get the shared Empty instance instead of an exception.
                _logger.Warn(e, $"Failed to get product info from {IpAddress} after multiple attempts");
                return SettingsOnlyProductInfo.Empty;
            }
        }

        /// <inheritdoc />
        public async Task<List<SettingsOnlyWifiNetwork>> GetWifiListAsync(int retries = 0)
        {
            var responseString = string.Empty;
            try
            {
                // Passes run from 0 to retries inclusive, so retries = 0 makes one pass and
                // retries = 2 makes up to three; only a blank body moves on to the next pass.
                for (var i = 0; i <= retries; i++)
                {
                    // The body of this first GET is discarded and only its status is checked; the
                    // list itself is read from the second GET below.
                    using (var response = await GetAsync(
                               "http://{0}/1000/wrapper_search_wireless_networks.asp?ignoreMe={1}", IpAddress,
                               $"http://{IpAddress}/1000/Bo_network_settings.asp").ConfigureAwait(false))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            _logger.Warn($"Failed to get Wi-Fi list from {IpAddress}");
                            // A failed first request ends the method at once with an empty list,
                            // without using any remaining passes.
                            return new List<SettingsOnlyWifiNetwork>();
                        }
                    }

                    using (var response = await GetAsync("http://{0}/1000/wrapper_networks_list.asp?ignoreMe={1}", IpAddress, $"http://{IpAddress}/1000/Bo_network_settings.asp")
                               .ConfigureAwait(false))
                    {
                        responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (string.IsNullOrWhiteSpace(responseString))
                        {
                            _logger.Warn($"Received empty response when retrieving Wi-Fi list from {IpAddress}");
                            continue;
                        }

                        // Validation is on here, so entries whose encryption text is blank are
                        // dropped.
                        return GetSsids(responseString, _networkListRegex);
                    }
                }
            }
            catch (Exception e)
            {
                // The response text is logged so a parse failure can be matched against what the
                // product sent; it is still empty if the failure came before any body was read.
                _logger.Warn(e, $"Failed to get Wi-Fi list from {IpAddress}. Response was:\n{responseString}");
            }

            // Also reached when every pass received a blank body.
            return new List<SettingsOnlyWifiNetwork>();
        }

        /// <inheritdoc />
        public async Task<List<string>> GetWifiProfilesListAsync(int retries = 0)
        {
            var responseString = string.Empty;
            try
            {
                for (var i = 0; i <= retries; i++)
                {
                    // The registration POST is sent on every pass before the profile page is
                    // fetched; a non-success status ends the method with an empty list.
                    var response = await SendPostRegistrationAsync(IpAddress).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        _logger.Warn($"Failed to get Wi-Fi profiles list from {IpAddress}");
                        return new List<string>();
                    }
                    
                    using (var getResponse = await GetAsync("http://{0}/1000/wrapper_networks_list_profiles.asp?ignoreMe={1}", IpAddress, $"http://{IpAddress}/1000/Bo_network_settings.asp")
                               .ConfigureAwait(false))
                    {
                        responseString = await getResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (string.IsNullOrWhiteSpace(responseString))
                        {
                            _logger.Warn($"Received empty response when retrieving Wi-Fi list from {IpAddress}");
                            continue;
                        }

                        // Validation is off because the profile pattern has no encryption group,
                        // so every entry would fail IsValid; only the SSID strings are returned.
                        return GetSsids(responseString, _networkListProfilesRegex, false).Select(wifi => wifi.Ssid).ToList();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"Failed to get Wi-Fi profiles list from {IpAddress}. Response was:\n{responseString}");
            }

            return new List<string>();
        }

        /// <inheritdoc />
        public async Task<bool> ConfigureWifiNetworkAsync(string ssid, string passphrase, string encryption)
        {
            try
            {
                // Builds a URL-encoded form in which the passphrase goes in both Passphrase1 and
                // Passphrase and the SSID field is the SSID followed by the encryption in encoded
                // parentheses; for example, ssid "Home Net" with encryption "WPA2" gives
                // SSID=Home+Net%28WPA2%29.
                var requestString = string.Format("ProfileName=Profile1&Passphrase1={1}&Passphrase={1}&DHCPClient=on&SSID={0}%28{2}%29",
                    WebUtility.UrlEncode(ssid), WebUtility.UrlEncode(passphrase), WebUtility.UrlEncode(encryption));
                var message = new HttpRequestMessage(HttpMethod.Post, $"http://{IpAddress}/goform/formHandlerConfigureProfileSettings");
                SetupCommonHeaders(message.Headers, IpAddress, $"http://{IpAddress}/1000/Bo_network_settings.asp");
                var content = new StringContent(requestString);
                // StringContent sets a text/plain Content-Type by default, so that header is
                // removed and replaced with the form content type.
                content.Headers.Remove("Content-Type");
                content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                message.Content = content;
                using (var response = await _requestExecutor.SendAsync(message).ConfigureAwait(false))
                {
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Sends the same encoded name as both DeviceName and DMPName; the status is only logged,
        /// and exceptions from sending are not caught here.
        /// </summary>
        public async Task SetFriendlyNameAsync(string newName)
        {
            var encodedName = WebUtility.UrlEncode(newName);
            var requestString = $"DeviceName={encodedName}&DMPName={encodedName}";
            var message = new HttpRequestMessage(HttpMethod.Post, $"http://{IpAddress}/goform/formHandlerConfigureDMPName");
            SetupCommonHeaders(message.Headers, IpAddress, $"http://{IpAddress}/1000/Bo_status_info.asp");
            var content = new StringContent(requestString);
            content.Headers.Remove("Content-Type");
            content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            message.Content = content;
            using (var response = await _requestExecutor.SendAsync(message).ConfigureAwait(false))
            {
                _logger.Info($"Set friendlyname. statuscode: {response.StatusCode}");
            }
        }

        /// <summary>
        /// Get SSIDs from the text response
        /// </summary>
        /// <param name="source">Source string to parse</param>
        /// <param name="regex">Regex object to use for parsing</param>
        /// <param name="validate">keep only networks that have both an SSID and an encryption method</param>
        /// <returns>A list with all finds SSIDs in the source string</returns>
        private static List<SettingsOnlyWifiNetwork> GetSsids(string source, Regex regex, bool validate = true)
        {
            // Each regex match becomes one network: the ssid group is HTML-decoded and the
            // encryption group's text is taken as is, which is an empty string when the pattern
            // has no such group.
            var result = regex.Matches(source)
                .Cast<Match>()
                .Select(match =>
                {
                    var ssid = match.Groups["ssid"];

                    if (ssid == null)
                    {
                        return null;
                    }

                    var encryption = match.Groups["encryption"];

                    return new SettingsOnlyWifiNetwork(WebUtility.HtmlDecode(ssid.Value), encryption?.Value);
                })
                .Where(network => network != null);

            // With validate on, networks lacking a non-blank SSID or encryption are dropped;
            // otherwise every match is kept.
            return !validate ? result.ToList() : result.Where(wifi => wifi.IsValid()).ToList();
        }

        private static StringContent CreatePostRegistrationContent()
        {
            var sb = new StringBuilder();
            // Each body delimiter is the header boundary with two more leading dashes, and the
            // final one ends with "--", as multipart/form-data requires; changing one without the
            // other breaks the body.
            sb.Append("------------------------------34303110730191\r\n");
            sb.Append("Content-Disposition: form-data; name=\"message\";\r\n\r\n");
            // A single form field named message carries an XML getparam request for ALL
            // parameters.
            sb.Append("<request id=\"webdata\"><cmd id=\"getparam\">ALL</cmd></request>\r\n\r\n");
            sb.Append("------------------------------34303110730191--");
            StringContent urlEncodedString = new StringContent(sb.ToString());
            urlEncodedString.Headers.Remove("Content-Type");
            urlEncodedString.Headers.TryAddWithoutValidation("Content-Type",
                "multipart/form-data; boundary=----------------------------34303110730191");
            return urlEncodedString;
        }

        private static void SetupCommonHeaders(System.Net.Http.Headers.HttpHeaders headers, string ipAddress, string referer = null)
        {
            headers.Add("Accept", "*/*");
            headers.Add("Connection", "Keep-Alive");
            // Without an explicit referer, the product's Bo_left.asp page is sent as Referer.
            headers.Add("Referer", referer ?? $"http://{ipAddress}/1000/Bo_left.asp");
            headers.Add("Cache-Control", "no-cache");
        }

        private async Task<HttpResponseMessage> SendPostRegistrationAsync(string ipAddress)
        {
            var request = new HttpRequestMessage(
                HttpMethod.Post, $"http://{ipAddress}/goform/formPostRegister220Message");
            // Origin is added only for this POST; the other headers come from SetupCommonHeaders
            // with the default referer.
            request.Headers.Add("Origin", $"http://{ipAddress}");
            SetupCommonHeaders(request.Headers, ipAddress);
            request.Content = CreatePostRegistrationContent();

            _logger.Trace(() => $"Send Post request to {request.RequestUri}");
            return await _requestExecutor.SendAsync(request).ConfigureAwait(false);
        }

        private Task<HttpResponseMessage> GetAsync(string urlFormat, string ipAddress, string referer = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get,
                string.Format(urlFormat, ipAddress, DateTime.UtcNow.Ticks));
            SetupCommonHeaders(request.Headers, ipAddress, referer);

            _logger.Trace(() => $"Received Get request for {request.RequestUri}");
            return _requestExecutor.SendAsync(request);
        }

        private async Task<SettingsOnlyProductInfo> PerformSettingsOnlyRequestAsync()
        {
            // A non-success status, an empty body or unparsable content throws, so the retry
            // policy in GetProductInfoAsync runs the whole sequence again.
            var response = await SendPostRegistrationAsync(IpAddress).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                _logger.Info($"Received Post response has status code {response.StatusCode} - {response.ReasonPhrase}");
                throw new InvalidOperationException("Failed to perform POST request");
            }

            // The results page is fetched only after the registration POST succeeded, and it uses
            // the default referer.
            response = await GetAsync("http://{0}/1000/Bo_showresults_221.asp?ignoreMe={1}", IpAddress).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                _logger.Info($"Received GET response has status code {response.StatusCode} - {response.ReasonPhrase}");
                throw new InvalidOperationException("Failed to perform GET request");
            }

            var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Control characters and wrapping quotes are stripped before XML parsing; a result
            // that is blank after this counts as a failure.
            var sanitized = SanitizeResponse(content);
            if (string.IsNullOrWhiteSpace(sanitized))
            {
                throw new InvalidOperationException("Response was empty");
            }

            using (System.IO.TextReader reader = new System.IO.StringReader(sanitized))
            {
                try
                {
                    // Expects an <update> root holding <value id=...> elements, as declared by the
                    // XML attributes on SettingsOnlyProductInfo.
                    return (SettingsOnlyProductInfo)_settingsOnlyProductInfoSerializer.Deserialize(reader);
                }
                catch (Exception ex)
                {
                    var productInfoString = GetFromTextualParsing(sanitized);
                    // GetFromTextualParsing returns the shared Empty instance on failure, so this
                    // reference comparison tells a usable result apart from none.
                    if (productInfoString != SettingsOnlyProductInfo.Empty)
                    {
                        _logger.Info($"Xml parsing failed ({ex.Message}) on sanitized string ({sanitized}), performed textual parsing instead");
                        return productInfoString;
                    }
                    _logger.Info($"Xml parsing failed ({ex.Message}) on sanitized string ({sanitized}). Textual parsing also failed");
                    // Rethrows the original deserialization exception, which makes the retry
                    // policy try again.
                    throw;
                }
            }
        }

        private SettingsOnlyProductInfo GetFromTextualParsing(string responseString)
        {
            try
            {
                var matches = _dataListRegex.Matches(responseString);
                var pairs = new List<SettingsOnlyProductInfo.InfoPair>();
                foreach (Match match in matches)
                {
                    var id = match.Groups["id"]?.Value;
                    var value = match.Groups["value"]?.Value;
                    var infoPair = new SettingsOnlyProductInfo.InfoPair() { Id = id, Text = value };
                    pairs.Add(infoPair);
                }

                // A result needs at least one pair plus both a serial and a MAC address; anything
                // less, or any exception, yields Empty.
                if (pairs.Count > 0)
                {
                    // The id is set to webdata, the same id used in the registration request.
                    var productInfo = new SettingsOnlyProductInfo() { Id = "webdata", Value = pairs };
                    if (!string.IsNullOrEmpty(productInfo.Serial) && !string.IsNullOrEmpty(productInfo.MacAddress))
                    {
                        return productInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Info("Failed to perform textual parsing of the content. Error is " + ex.Message);
            }

            return SettingsOnlyProductInfo.Empty;
        }

        private string SanitizeResponse(string response)
        {
            // Drops every control character, including CR, LF and tab, anywhere in the text; a
            // null input, or one made only of control characters, gives an empty string.
            var sanitized = response?.Cast<char>().Where(c => !char.IsControl(c)).ToArray();
            if (sanitized == null || !sanitized.Any())
            {
                return string.Empty;
            }

            // Double quotes are then trimmed from both ends, so a quoted body that ends in CRLF,
            // such as "<update/>"CRLF, becomes <update/>.
            var sanitizedString = new string(sanitized).Trim('\"');
            if (!Equals(response, sanitizedString))
            {
                // Logs the unmodified response only when sanitizing changed it.
                _logger.Info($"Sanitized response is:\n{response}");
            }

            return sanitizedString;
        }
    }
}
