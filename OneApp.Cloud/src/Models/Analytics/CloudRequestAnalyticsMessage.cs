using System;
using System.Net.Http;
using OneApp.Core.Models.Messaging;

namespace OneApp.Cloud.Models.Analytics;

/// <summary>
/// One finished cloud call for analytics: which endpoint, how it went and how long it took.
/// </summary>
public class CloudRequestAnalyticsMessage : ITinyMessage
{
    public object Sender { get; }

    public string CloudEndpoint { get; set; }

    public string HttpMethod { get; set; }

    public int StatusCode { get; set; }

    public int DurationMs { get; set; }

    public long? ContentLength { get; set; }

    /// <summary>
    /// Null for a call without an analytics name: such calls are not reported.
    /// </summary>
    public static CloudRequestAnalyticsMessage Create(string analyticsName, HttpResponseMessage response, TimeSpan duration)
    {
        if (string.IsNullOrEmpty(analyticsName) || response == null)
        {
            return null;
        }

        return new CloudRequestAnalyticsMessage
        {
            CloudEndpoint = analyticsName,
            HttpMethod = response.RequestMessage?.Method.ToString(),
            StatusCode = (int)response.StatusCode,
            DurationMs = (int)duration.TotalMilliseconds,
            ContentLength = response.Content?.Headers.ContentLength
        };
    }
}
