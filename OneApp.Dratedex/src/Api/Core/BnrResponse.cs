/*
 * Turns an HTTP response into a typed result: ParseResponseAsync reads the body on success,
 * optionally skipping wrapping objects, and binds links in the parsed object to the request path,
 * or builds a BnrResponseError from an error body, and it always disposes the message.
 * CreateFromException covers calls that never produced a response. Body() then yields the object
 * or throws when an error is present, while IsSuccessful reflects the transport status.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Extensions;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using Polly;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Content;

namespace OneApp.Dratedex.Api.Core {
    public class BnrResponse<T> : IBnrObject where T : IBnrObject {
        private readonly T _object;

        /// <summary>
        /// Records the HTTP success flag, the request path and the first Device-Jid header; the
        /// message must still be undisposed here, which holds because this runs inside
        /// ParseResponseAsync before its finally block.
        /// </summary>
        private BnrResponse(HttpResponseMessage response, T obj, BnrResponseError error) {
            var path = response.RequestMessage?.RequestUri?.AbsolutePath;
            var deviceJid = GetDeviceJidFromResponseHeaders(response);
            RawResponse = new BnrTransportResponse(response.IsSuccessStatusCode, path, deviceJid);
            Error = error;
            _object = obj;
        }

        private BnrResponse(BnrTransportResponse transportResponse, BnrResponseError responseError) {
            RawResponse = transportResponse;
            Error = responseError;
            _object = default(T);
        }

        public bool IsSuccessful => RawResponse.IsSuccessful;

        public BnrResponseError Error { get; }

        private BnrTransportResponse RawResponse { get; }

        public static BnrResponse<T> CreateFromException(Uri uri, Exception exception) {
            // The full URI text is stored as the path, there is no Device-Jid, and IsSuccessful is
            // false.
            var transportResponse =
                new BnrTransportResponse(false, uri?.ToString(), null);
            var bnrException = exception.ConvertToBnrException(uri);
            var responseError = new BnrResponseError(uri, bnrException);
            return new BnrResponse<T>(transportResponse, responseError);
        }

        public static async Task<BnrResponse<T>> ParseResponseAsync(
            HttpResponseMessage responseMessage, BnrProtocolApi protocolApi, int unwrapCount) {
            LogResponse(responseMessage);
            try {
                if (responseMessage.IsSuccessStatusCode) {
                    // EmptyBody types and 204 or 205 statuses produce a successful response with a
                    // default body, and the content is not read.
                    if (typeof(T) == typeof(EmptyBody) ||
                        responseMessage.StatusCode == HttpStatusCode.NoContent ||
                        responseMessage.StatusCode == HttpStatusCode.ResetContent)
                        return new BnrResponse<T>(responseMessage, default, null);
                    var result = await ParseSuccessfulResponseAsync<T>(responseMessage, unwrapCount)
                        .ConfigureAwait(false);
                    // Binding with the request path lets relative links inside the body resolve
                    // against the resource they came from; an empty body yields null and skips
                    // this.
                    if (result != null) {
                        var path = responseMessage.RequestMessage?.RequestUri?.AbsolutePath;
                        result.BindBnrContext(protocolApi, path);
                    }

                    return new BnrResponse<T>(responseMessage, result, null);
                } else {
                    var bnrError = await ParseBnrErrorAsync(responseMessage).ConfigureAwait(false);
                    return new BnrResponse<T>(responseMessage, default, bnrError);
                }
            } catch (JsonException e) {
                // JSON errors become ContentParsing; any other failure, including a missing error
                // field in an error payload, becomes UnknownError.
                throw new BnrException(
                    BnrErrorCode.ContentParsing, responseMessage.RequestMessage?.RequestUri, true, "Failed to parse content", e);
            } catch (Exception e) {
                throw new BnrException(
                    BnrErrorCode.UnknownError, responseMessage.RequestMessage?.RequestUri, true, "Failed to parse response", e);
            } finally {
                // The message is disposed on every path, so callers must not read it after this
                // returns.
                responseMessage?.Dispose();
            }
        }

        public T Body() {
            // Successful responses have a null Error, so this may return a default value for
            // empty, 204 or 205 replies.
            if (Error != null) {
                throw new InvalidOperationException("Cannot access the Body of a failed BnrResponse. Inner Error is the original BnrException", Error.BnrException);
            }

            return _object;
        }

        /// <summary>
        /// A response has no links of its own, so binding does nothing.
        /// </summary>
        public void BindBnrContext(BnrProtocolApi protocolApi, string path) {
        }

        private static string GetDeviceJidFromResponseHeaders(HttpResponseMessage responseMessage) {
            var deviceJids = responseMessage.Headers.GetValuesOrDefault("Device-Jid", new string[0]);
            return deviceJids.FirstOrDefault();
        }

        private static async Task<T0> ParseSuccessfulResponseAsync<T0>(
            HttpResponseMessage responseMessage, int unwrapCount) {
            var contentBytes = await responseMessage.Content.ReadAsByteArrayAsync();

            if (contentBytes.Length == 0)
                return default(T0);

            var reader = new Utf8JsonReader(contentBytes);
            try {
                // With unwrapCount 1 and {"data":{"id":2}}, the first Read lands on the outer
                // start, the loop reads "data" and then the inner start, and the serializer reads
                // {"id":2}.
                if (unwrapCount > 0) {
                    reader.Read();
                    for (var i = 0; i < unwrapCount; i++) {
                        reader.Read(); // Read until property name
                        reader.Read(); // Read past property name
                    }

                    return JsonSerializer.Deserialize<T0>(ref reader, BnrJsonParser.Options);
                } else {
                    return JsonSerializer.Deserialize<T0>(ref reader, BnrJsonParser.Options);
                }
            } catch (JsonException ex) {
                Console.WriteLine("JSON parsing error: " + ex.Message); // Log the error
                throw;
            }
        }

        private static void LogResponse(HttpResponseMessage responseMessage) { }

        private static async Task<BnrResponseError> ParseBnrErrorAsync(
            HttpResponseMessage responseMessage) {
            var status = (int)responseMessage.StatusCode;
            // Bodies are parsed only for 4xx and 5xx statuses; any other failing status, or an
            // empty body, gives an error with the reason phrase alone.
            if (status is >= 400 and <= 599) {
                // Content-Type is taken from the response headers if present, otherwise from the
                // content headers.
                var contentType = responseMessage.Headers
                    .GetValuesOrDefault("Content-Type", null)
                    ?.FirstOrDefault() ?? responseMessage.Content?.Headers?.ContentType?.ToString();

                var content = await (responseMessage.Content?.ReadAsStringAsync() ?? Task.FromResult(string.Empty))
                    .ConfigureAwait(false);
                if (!string.IsNullOrEmpty(content)) {
                    // A body not declared as JSON is kept as raw text together with the reason
                    // phrase.
                    if (contentType == null || !contentType.Contains("application/json"))
                        return new BnrResponseError(responseMessage.RequestMessage?.RequestUri, responseMessage.ReasonPhrase, status,
                            content); // If not valid json
                    var errorModel = BnrJsonParser.DeserializeObject<BnrResponseErrorModel>(content);
                    if (errorModel.Error == null)
                        throw new InvalidOperationException(
                            "Missing 'error' field in the Bnr error response payload");
                    return new BnrResponseError(responseMessage.RequestMessage?.RequestUri, status, errorModel);
                }
            }

            return new BnrResponseError(responseMessage.RequestMessage?.RequestUri, responseMessage.ReasonPhrase, status, null);
        }
    }
}
