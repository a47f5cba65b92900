using System.Net;
using OneApp.Cloud.Exceptions;

namespace OneApp.Cloud.Http.Exceptions;

/// <summary>
/// The cloud refused the request's access token (401).
/// </summary>
public class HttpUnauthorizedException : CloudResponseException
{
    public HttpUnauthorizedException(string errorCode, string message) : base(HttpStatusCode.Unauthorized, errorCode, message)
    {
    }
}
