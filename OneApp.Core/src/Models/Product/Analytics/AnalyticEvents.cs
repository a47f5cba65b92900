namespace OneApp.Core.Models.Product.Analytics;

/// <summary>
/// The analytics events read from a product in one go, and whether the product has no more to
/// give.
/// </summary>
public class AnalyticEvents
{
    public AnalyticEvents(List<AnalyticsEvent> events, bool lastLogCall)
    {
        Events = events;
        LastLogCall = lastLogCall;
    }

    public List<AnalyticsEvent> Events { get; }

    public bool LastLogCall { get; }
}
