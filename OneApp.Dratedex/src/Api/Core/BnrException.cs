using System;

namespace OneApp.Dratedex.Api.Core {
    /// <summary>
    /// A failed exchange with a product: what went wrong, the request's address and, where the
    /// product answered with an error, that error.
    /// </summary>
    public class BnrException : Exception {
        private readonly bool _canBeRetried;

        public BnrException(BnrErrorCode errorCode, Uri requestUri, bool canBeRetried, string message, Exception innerException = null)
            : base(message, innerException) {
            ErrorCode = errorCode;
            RequestUri = requestUri;
            _canBeRetried = canBeRetried;
        }

        public BnrException(BnrErrorCode errorCode, Uri requestUri, BnrResponseError responseError)
            : base(responseError?.ToLogString()) {
            ErrorCode = errorCode;
            RequestUri = requestUri;
            ResponseError = responseError;
        }

        public BnrErrorCode ErrorCode { get; }

        public Uri RequestUri { get; }

        public BnrResponseError ResponseError { get; }

        public bool IncorrectProductReached => ErrorCode == BnrErrorCode.IncorrectProductReached;

        public bool RequestCanBeRetried() => _canBeRetried;

        public override string ToString() {
            return $"BnrException[{ErrorCode}] {RequestUri}: {Message}";
        }
    }
}
