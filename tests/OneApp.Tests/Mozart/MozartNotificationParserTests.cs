using OneApp.Core.Models.Product;
using OneApp.Mozart.Notifications;
using OneApp.Mozart.Notifications.NotificationTypes;
using Xunit;

namespace OneApp.Tests.Mozart;

public class MozartNotificationParserTests
{
    private readonly MozartNotificationParser _parser = new(new ProductInfo());

    [Fact]
    public void TheEventTypePicksTheNotification()
    {
        var notification = _parser.ParseNotificationMessage(
            "{\"eventType\":\"WebSocketEventVolume\",\"eventData\":{\"level\":{\"level\":35},\"muted\":{\"muted\":false}}}");

        var volume = Assert.IsType<WebSocketEventVolume>(notification);
        Assert.Equal(35, volume.EventData.Level.Level);
    }

    [Fact]
    public void BothBatteryEventNamesGiveTheBatteryNotification()
    {
        Assert.IsType<WebSocketEventBattery>(_parser.ParseNotificationMessage("{\"eventType\":\"WebSocketEventBatteryState\",\"eventData\":{}}"));
        Assert.IsType<WebSocketEventBattery>(_parser.ParseNotificationMessage("{\"eventType\":\"WebSocketEventBattery\",\"eventData\":{}}"));
    }

    [Theory]
    [InlineData("{\"eventType\":\"WebSocketEventSomethingNew\",\"eventData\":{}}")]
    [InlineData("{\"eventData\":{}}")]
    [InlineData("{\"eventType\":\"WebSocketEventVolume\",")]
    [InlineData("")]
    public void AnUnknownOrBrokenMessageGivesNoNotification(string message)
    {
        Assert.Null(_parser.ParseNotificationMessage(message));
    }
}
