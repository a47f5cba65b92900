using OneApp.Syrotec.Api.Analytics;
using OneApp.Core.Models.Analytics;
using OneApp.Core.Models.Product.Analytics;
using OneApp.Logging;

namespace OneApp.Syrotec.Managers.Analytics;

/// <summary>
/// The analytics work shared by the earbuds and the case: each call is made on the API it is
/// given, and a missing API gives null or false.
/// </summary>
public class SyrotecSharedAnalyticsManager
{
    private readonly ILogger _logger;

    public SyrotecSharedAnalyticsManager(string ownerName)
    {
        _logger = LoggerFactory.CreateLogger($"{nameof(SyrotecSharedAnalyticsManager)}-{ownerName}");
    }

    internal async Task<bool> DeleteAnalyticsDataSetAsync(AnalyticsApi? analyticsApi)
    {
        return analyticsApi is not null && await analyticsApi.DeleteAnalyticsDataSetAsync();
    }

    internal async Task<AnalyticsDataSet?> GetAnalyticsDataSetAsync(AnalyticsApi? analyticsApi)
    {
        return analyticsApi is null ? null : await analyticsApi.GetAllAnalyticsDataAsync();
    }

    internal async Task<bool> SetClockAsync(AnalyticsApi? analyticsApi, DateTime time)
    {
        return analyticsApi is not null && await analyticsApi.SetRealTimeClockAsync(time);
    }

    /// <summary>
    /// Reads event ids until the product gives an empty read (its last log call) or
    /// maxNumberOfCalls reads were made; a negative maximum reads until the product is empty. Each
    /// id becomes an event stamped with the given time (now when null) and the product's details.
    /// </summary>
    internal async Task<AnalyticEvents?> GetAnalyticsAsync(AnalyticsApi? analyticsApi, int maxNumberOfCalls, DateTime? time, string? serial, string? softwareVersion, string? typeNumber, Action<int>? callCountCallback)
    {
        if (analyticsApi is null)
        {
            _logger.Warn("No analytics API; no events read");
            return null;
        }

        var events = new List<AnalyticsEvent>();
        var calls = 0;
        var lastLogCall = false;
        while (maxNumberOfCalls < 0 || calls < maxNumberOfCalls)
        {
            var eventIds = await analyticsApi.GetAnalyticsEventsAsync();
            calls++;
            callCountCallback?.Invoke(calls);

            if (eventIds.Length == 0)
            {
                lastLogCall = true;
                break;
            }

            events.AddRange(eventIds.Select(id => new AnalyticsEvent
            {
                EventName = id.ToString(),
                DeviceId = serial,
                SwVersion = softwareVersion,
                TypeNumber = typeNumber,
                Time = time ?? DateTime.UtcNow,
            }));
        }

        _logger.Info($"Read {events.Count} analytics events in {calls} calls; lastLogCall={lastLogCall}");
        return new AnalyticEvents(events, lastLogCall);
    }
}
