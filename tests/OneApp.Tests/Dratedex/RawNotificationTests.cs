using System.Text.Json;
using OneApp.Dratedex.Api.Notification;
using Xunit;

namespace OneApp.Tests.Dratedex;

public class RawNotificationTests
{
    // A line of the product's notification stream: its data stays raw JSON text, for the typed
    // notification to parse by its own type afterwards.
    [Fact]
    public void DataIsKeptAsRawJsonText()
    {
        var raw = JsonSerializer.Deserialize<RawNotification>(
            "{\"Id\":7,\"type\":\"PROGRESS_INFORMATION\",\"data\":{\"state\":\"play\",\"position\":42}}");

        Assert.Equal(7, raw.Id);
        Assert.Equal("PROGRESS_INFORMATION", raw.Type);
        Assert.Equal("{\"state\":\"play\",\"position\":42}", raw.DataString);
    }
}
