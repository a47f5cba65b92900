/*
 * Answers analytics requests for a product without analytics support, and keeps no data. The
 * delete and clock calls pass false to DebugTask.ShouldNotBeCalledAsync, while the two reads pass
 * newly built empty objects on each call.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Analytics;
using OneApp.Core.Models.Product.Analytics;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableAnalyticsManager : IProductAnalyticsManager
{
    public Task<bool> TriggerDeleteAnalyticsDataSetAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<AnalyticsDataSet> GetAnalyticsDataSetAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new AnalyticsDataSet());
    }

    public Task<AnalyticEvents> GetAnalyticsEventsAsync(int maxNumberOfCalls = -1, DateTime? time = null, System.Action<int>? callCountCallback = null)
    {
        // Passes an empty event list with lastLogCall set to true. maxNumberOfCalls and time are
        // ignored, and callCountCallback is never invoked.
        return DebugTask.ShouldNotBeCalledAsync(new AnalyticEvents(new List<AnalyticsEvent>(), lastLogCall: true));
    }

    public Task<bool> SetClockAsync(DateTime now)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
