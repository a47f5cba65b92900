using System;
using System.Net;

namespace OneApp.Cloud.Exceptions;

/// <summary>
/// The cloud answered with a failure status. ErrorCode is the code from the body
/// (e.g. "Error_EmailAlreadyInUse"), null when the body had none.
/// </summary>
public class CloudResponseException : Exception
{
    public CloudResponseException(HttpStatusCode statusCode, string errorCode, string message) : base(message)
    {
        StatusCode = statusCode;
        ErrorCode = errorCode;
    }

    public HttpStatusCode StatusCode { get; }

    public string ErrorCode { get; }
}
