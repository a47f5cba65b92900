using OneApp.SharedPlatforms.Models;

namespace OneApp.SharedPlatforms.Extensions;

public static class StatusCodeTypeExtensions
{
    /// <summary>
    /// The kind of failure an HTTP status of a product's API stands for. A status of 0 means the
    /// product closed the connection before answering.
    /// </summary>
    public static StatusCodeType Create(int statusCode) => statusCode switch
    {
        0 => StatusCodeType.SocketClosed,
        400 => StatusCodeType.BadRequest,
        401 or 403 => StatusCodeType.WrongPassword,
        >= 500 => StatusCodeType.Generic_Error,
        _ => StatusCodeType.Unknown,
    };
}
