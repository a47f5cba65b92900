/*
 * Status categories for an operation's outcome, such as a closed socket or a wrong password.
 */
namespace OneApp.SharedPlatforms.Models;

public enum StatusCodeType
{
    Exception,
    BadRequest,
    Unknown,
    Unspecified,
    Generic_Error,
    SocketClosed,
    WrongPassword
}
