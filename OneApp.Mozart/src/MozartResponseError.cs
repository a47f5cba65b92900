using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Models;
using System;
using System.Net;
using System.Text;

namespace OneApp.Mozart;

/// <summary>
/// Represents a response error from HTTP calls towards a product.
/// </summary>
public class MozartResponseError
{
    /// <summary>
    /// Creates a MozartResponseError object.
    /// </summary>
    /// <param name="errorMessage">The HTTP response message</param>
    /// <param name="statusCode">The HTTP status code from the HTTP response</param>
    /// <param name="didReachProduct">Did the product answer at all?</param>
    public MozartResponseError(string errorMessage, int statusCode, bool didReachProduct)
    {
        Message = errorMessage;
        StatusCode = statusCode;
        StatusCodeType = StatusCodeTypeExtensions.Create(statusCode);
        DidReachProduct = didReachProduct;
    }

    /// <summary>
    /// Creates a MozartResponseError object.
    /// Only to be used when no HTTP response is given.
    /// </summary>
    /// <param name="swgExc">The system exception that has been thrown while making the http call</param>
    public MozartResponseError(Exception swgExc)
    {
        // For a null exception, Message and Exception stay null and StatusCode stays 0.
        if (swgExc != null)
        {
            Message = swgExc.Message;
            StatusCode = 0;
            StatusCodeType = StatusCodeType.Unspecified;
            Exception = swgExc;
        }
        
        // An exception without an HTTP response always means the product was not reached.
        DidReachProduct = false;
    }

    /// <summary>
    /// Creates a MozartResponseError object.
    /// Only to be used when no HTTP response is given.
    /// </summary>
    /// <param name="swgExc">The exception that occurred during an HTTP call.</param>
    internal MozartResponseError(ApiException swgExc)
    {
        Message = swgExc.Message;
        StatusCode = swgExc.StatusCode;
        StatusCodeType = StatusCodeTypeExtensions.Create(swgExc.StatusCode);
        Exception = swgExc;

        // Any status of 200 or above means the product answered. A 404 gives true, and a status of
        // 0 gives false.
        DidReachProduct = swgExc.StatusCode > 199;
    }

    /// <summary>
    /// Creates a MozartResponseError object.
    /// Only to be used when no HTTP response is given.
    /// </summary>
    /// <param name="webExc">The exception that occurred during an HTTP call.</param>
    internal MozartResponseError(WebException webExc)
    {
        Message = webExc.Message;
        StatusCode = 0;
        StatusCodeType = StatusCodeType.Unspecified;
        Exception = webExc;

        // Only a failed connection counts as not reaching the product. A timeout, for example,
        // still gives true.
        DidReachProduct = webExc.Status != WebExceptionStatus.ConnectFailure;
    }

    /// <summary>
    /// The content to an unsuccesfull HTTP message
    /// </summary>
    public string Message { get; }

    /// <summary>
    /// The status code from an unsuccessfull HTTP message
    /// </summary>
    public int StatusCode { get; }

    /// <summary>
    /// Did the Product answer at all?
    /// </summary>
    public bool DidReachProduct { get; }

    /// <summary>
    /// An enum representation of <see cref="StatusCode"/>
    /// </summary>
    public StatusCodeType StatusCodeType { get; }

    /// <summary>
    /// Exception that occurred while making an HTTP call.
    /// </summary>
    public Exception Exception { get; }

    /// <summary>
    /// Returns the <see cref="MozartResponseError"/> description as a string.
    /// </summary>
    /// <returns>The <see cref="MozartResponseError"/> description as a string.</returns>
    public override string ToString()
    {
        // For example: "MozartError[404]{ Message : Not Found}".
        return "MozartError[" + StatusCode + "]{ Message : " + Message + "}";
    }

    /// <summary>
    /// Compact form for logs. A 404 with a message gives "404 - Not Found", and a status of 0 with
    /// no message gives "0".
    /// </summary>
    public string ToLogString()
    {
        var sb = new StringBuilder(20).Append(StatusCode);
        if (!string.IsNullOrEmpty(Message))
            sb.Append(" - ").Append(Message);
        return sb.ToString();
    }
}
