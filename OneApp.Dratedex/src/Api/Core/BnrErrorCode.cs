/*
 * Error categories declared without wire-name attributes; UnknownError is 0, the default.
 */
namespace OneApp.Dratedex.Api.Core;

public enum BnrErrorCode {
    UnknownError,
    NoNetwork,
    ProductNotReached,
    IncorrectProductReached,
    ContentParsing,
    ProductReturnedError,
    Timeout
}
