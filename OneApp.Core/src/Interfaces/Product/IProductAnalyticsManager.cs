using OneApp.Core.Models.Analytics;
using OneApp.Core.Models.Product.Analytics;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
///     Management of analytics on product, including getting analytics data sets to send to cloud
/// </summary>
public interface IProductAnalyticsManager
{
    /// <summary>
    ///     Triggers the Product to delete the analytics data set (cloud has successfully recieved the current data set)
    /// </summary>
    Task<bool> TriggerDeleteAnalyticsDataSetAsync();

    /// <summary>
    ///     Gets the current analytics data set from the product (if there are any analytics gathered)
    /// </summary>
    Task<AnalyticsDataSet> GetAnalyticsDataSetAsync();

    /// <summary>
    /// Gets the current analytics events from the product.
    /// </summary>
    Task<AnalyticEvents> GetAnalyticsEventsAsync(int maxNumberOfCalls = -1, DateTime? time = null, Action<int>? callCountCallback = null);

    /// <summary>
    /// Sets product clock to current time
    /// </summary>
    Task<bool> SetClockAsync(DateTime now);
}
