/*
 * Holds the error of a failed Bnr response in one shape, whether the product answered with a
 * status and maybe a body or the call failed with an exception. The constructors fill it from
 * plain values, from a parsed JSON error model whose "message" and "type" entries become Message
 * and Type, or from a BnrException. AsBnrException turns it back into an exception, and ToString
 * and ToLogString format status, type and message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Collections.Immutable;

namespace OneApp.Dratedex.Api.Core {
    public class BnrResponseError {
        /// <summary>
        /// Stays ProductReturnedError unless built from an exception.
        /// </summary>
        private BnrErrorCode ErrorCode { get; } = BnrErrorCode.ProductReturnedError;

        public BnrResponseError(Uri requestUri, string message, int statusCode, string type) {
            RequestUri = requestUri?.ToString();
            Message = message;
            StatusCode = statusCode;
            Type = type;
        }

        public BnrResponseError(Uri requestUri, int statusCode, BnrResponseErrorModel errorModel) {
            RequestUri = requestUri?.ToString();
            StatusCode = statusCode;
            // A missing "message" or "type" key leaves that property null rather than failing.
            Message = errorModel.Error != null && errorModel.Error.TryGetValue("message", out var message) ? message : null;
            Type = errorModel.Error != null && errorModel.Error.TryGetValue("type", out var type) ? type : null;
        }

        /// <summary>
        /// StatusCode 0 marks that no HTTP status came back, which WasProductReached relies on.
        /// </summary>
        public BnrResponseError(Uri requestUri, BnrException bnrException) {
            ErrorCode = bnrException.ErrorCode;
            RequestUri = requestUri?.ToString();
            StatusCode = 0;
            Message = bnrException.Message;
            Type = bnrException.GetType().Name;
            BnrException = bnrException;
        }

        public string RequestUri { get; }
        public string Message { get; }
        public int StatusCode { get; }
        public string Type { get; }

        /// <summary>
        /// Set only by the exception constructor, so it is null for errors the product returned.
        /// </summary>
        public BnrException BnrException { get; }

        public bool WasProductReached => StatusCode > 0;

        public BnrException AsBnrException() {
            // An empty RequestUri makes the Uri constructor throw, so this works only when a URI
            // was recorded.
            return new BnrException(ErrorCode, new Uri(RequestUri ?? string.Empty), this);
        }

        public override string ToString() {
            return $"BnrResponseError[{StatusCode}]{{{Type}: {Message}}}";
        }

        public string ToLogString() {
            // E.g., 408 RequestTimeout or 415 DratedexParseException - "could not handle ping response"
            var builder = new StringBuilder(20)
                .Append(StatusCode).Append(' ')
                .Append(Type);
            if (!string.IsNullOrEmpty(Message))
                builder.Append(" - ").Append(Message);
            return builder.ToString();
        }
    }

    /// <summary>
    /// Error maps the entries of the JSON "error" object to string values, such as "type" and
    /// "message".
    /// </summary>
    public class BnrResponseErrorModel {
        public Dictionary<string, string> Error { get; set; }
    }
}
