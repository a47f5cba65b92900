/*
 * Sends a batch of analytics events over HTTP and reports the outcome as a bool.
 */
using OneApp.Core.Models.Product.Analytics;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Http;

public interface IAnalyticsHttpClient
{
    Task<bool> SendDataAsync(IEnumerable<AnalyticsEvent> items);
}
