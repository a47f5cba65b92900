using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;

namespace OneApp.Utilities.Messaging;

/// <summary>
/// NC Analytics message. Containing a specific event for app-UI console
/// </summary>
public class NotificationCenterAnalyticsMessage : AnalyticsMessage
{
    private readonly string _feedItemId;
    private readonly string _action;
    private readonly string _callToAction;

    /// <summary>
    /// Initializes a new instance of <see cref="NotificationCenterAnalyticsMessage"/> with a event type
    /// </summary>
    /// <param name="feedItemId">Item Id</param>
    /// <param name="action">NC actions such as ReadFeedItem or ActedOnFeedItem, or DismissFeedItem</param>
    /// <param name="callToAction">Title text of the button clicked</param>
    public NotificationCenterAnalyticsMessage(string feedItemId, string action, string callToAction = "")
        : base(AnalyticTypes.NotificationCenter)
    {
        _feedItemId = feedItemId;
        _action = action;
        _callToAction = callToAction;
    }

    /// <summary>
    /// Implement abstract property adding feedItemId and action as part of Value in the message
    /// </summary>
    public override Dictionary<string, JsonNode?> GetProperties => new ()
    {
        { "FeedItemId", _feedItemId },
        { "Action", _action },
        { "CallToAction", _callToAction }
    };

    /// <summary>
    /// Creates 'read NC item received' message
    /// </summary>
    /// <param name="feedItemId">NC feed item id</param>
    /// <returns>A new <see cref="NotificationCenterAnalyticsMessage"/> object</returns>
    public static NotificationCenterAnalyticsMessage ReadFeedItem(string feedItemId)
    {
        return new NotificationCenterAnalyticsMessage(feedItemId, "ReadFeedItem");
    }

    /// <summary>
    /// Creates 'acting on NC item received' message
    /// </summary>
    /// <param name="feedItemId">NC feed item id</param>
    /// <returns>A new <see cref="NotificationCenterAnalyticsMessage"/> object</returns>
    public static NotificationCenterAnalyticsMessage ActedOnFeedItem(string feedItemId)
    {
        return new NotificationCenterAnalyticsMessage(feedItemId, "ActedOnFeedItem");
    }

    /// <summary>
    /// Creates 'dismiss NC item received' message
    /// </summary>
    /// <param name="feedItemId">NC feed item id</param>
    /// <returns>A new <see cref="NotificationCenterAnalyticsMessage"/> object</returns>
    public static NotificationCenterAnalyticsMessage DismissFeedItem(string feedItemId)
    {
        return new NotificationCenterAnalyticsMessage(feedItemId, "DismissFeedItem");
    }

    /// <summary>
    /// Creates 'Read &amp; Action on NC item received' message
    /// </summary>
    /// <param name="feedItemId">NC feed item id</param>
    /// <param name="callToAction">Title text of the button clicked</param>
    /// <returns>A new <see cref="NotificationCenterAnalyticsMessage"/> object</returns>
    public static NotificationCenterAnalyticsMessage ReadFeedItemAndTookAction(string feedItemId, string callToAction)
    {
        // Uses the action name "ReadFeedItem"; only the CallToAction value sets it apart from a
        // plain read.
        return new NotificationCenterAnalyticsMessage(feedItemId, "ReadFeedItem", callToAction);
    }

    /// <summary>
    /// Creates 'delete NC item received' message
    /// </summary>
    /// <param name="feedItemId">NC feed item id</param>
    /// <returns>A new <see cref="NotificationCenterAnalyticsMessage"/> object</returns>
    public static NotificationCenterAnalyticsMessage DeleteFeedItem(string feedItemId)
    {
        return new NotificationCenterAnalyticsMessage(feedItemId, "DeleteFeedItem");
    }
}
