using OneApp.Core.Interfaces;
using OneApp.Core.Models.Messaging.Analytics;

namespace OneApp.Core.Models.Messaging.Analytics.SweetSpot;

public class FlexibleSweetSpotPressFeatureButtonAnalyticsMessage : FlexibleSweetSpotAnalyticsMessageBase
{
    /// <summary>
    /// Sends only the base and version properties.
    /// </summary>
    public FlexibleSweetSpotPressFeatureButtonAnalyticsMessage(IProduct product) : base(product, AnalyticTypes.FlexibleSweetSpotPressFeatureButton)
    {
        // No individual properties for the press feature button event
    }
}
