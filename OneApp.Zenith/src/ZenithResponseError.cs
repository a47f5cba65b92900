/*
 * Describes a failed Zenith call: its message, HTTP status code, classified StatusCodeType, source
 * exception if any, and whether the request reached the product. Each constructor derives these
 * from a different source: explicit values, an API exception, a web exception, or any other
 * exception.
 */
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Models;
using System;
using System.Net;
using System.Text;

namespace OneApp.Zenith;

public class ZenithResponseError
{
    public ZenithResponseError(string errorMessage, int statusCode, bool didReachProduct)
    {
        Message = errorMessage;
        StatusCode = statusCode;
        StatusCodeType = StatusCodeTypeExtensions.Create(statusCode);
        DidReachProduct = didReachProduct;
    }

    /// <summary>
    /// Used for exceptions that carry no HTTP status, such as timeouts. It sets code 0 and
    /// Generic_Error, and counts the product as not reached.
    /// </summary>
    public ZenithResponseError(Exception swgExc)
    {
        Message = swgExc.Message;
        StatusCode = 0;
        StatusCodeType = StatusCodeType.Generic_Error;
        Exception = swgExc;
        DidReachProduct = false;
    }

    internal ZenithResponseError(ApiException swgExc)
    {
        Message = swgExc.Message;
        StatusCode = swgExc.StatusCode;
        StatusCodeType = StatusCodeTypeExtensions.Create(swgExc.StatusCode);
        Exception = swgExc;
        // Any status of 200 or more means the product answered, so 404 gives true while a status
        // of 0 gives false.
        DidReachProduct = swgExc.StatusCode > 199;
    }
    internal ZenithResponseError(WebException webExc)
    {
        Message = webExc.Message;
        StatusCode = 0;
        StatusCodeType = StatusCodeType.Generic_Error;
        Exception = webExc;
        // Only a failed connect counts as not reaching the product; a WebException with Timeout
        // status, for instance, still sets true.
        DidReachProduct = webExc.Status != WebExceptionStatus.ConnectFailure;
    }

    public string Message { get; }
    public int StatusCode { get; }
    public bool DidReachProduct { get; }

    public StatusCodeType StatusCodeType { get; }
    public Exception Exception { get; }

    public override string ToString()
    {
        return "ZenithError[" + StatusCode.ToString() + "]{ Message : " + Message + "}";
    }

    /// <summary>
    /// Produces strings like "404 - Not Found", or just "404" when the message is null or empty;
    /// the 20 is only the builder's starting capacity.
    /// </summary>
    public string ToLogString()
    {
        StringBuilder stringBuilder = new StringBuilder(20).Append(StatusCode);
        if (!string.IsNullOrEmpty(Message))
        {
            stringBuilder.Append(" - ").Append(Message);
        }
        return stringBuilder.ToString();
    }
}
