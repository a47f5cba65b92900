/*
 * Queues analytics either as single messages or as batches of events; Flush handles whatever has
 * been queued so far.
 */
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Analytics;
using System.Collections.Generic;

namespace OneApp.Core.Interfaces;

public interface IAnalyticsManager
{
    void Enqueue(AnalyticsMessage message);
    void Enqueue(IEnumerable<AnalyticsEvent> events);
    void Flush();
}
