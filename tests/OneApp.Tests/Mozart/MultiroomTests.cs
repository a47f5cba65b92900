using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>Job 20: the user turns multiroom off and on, sets its latency, and lets another product listen to this one and stop again.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class MultiroomTests
{
    [Fact]
    public async Task SettingsAndAListenerAreKeptByTheLeader()
    {
        using var job = new MozartJob();
        var multiroom = (await job.ConnectAsync()).Multiroom;

        Assert.True(await multiroom.SetIsDranolorEnabledAsync(false));
        Assert.False(await multiroom.GetIsDranolorEnabledAsync());
        Assert.False(await multiroom.ExpandAsync("1800.1200298.OTHER@products.vendor.example"));
        Assert.True(await multiroom.SetIsDranolorEnabledAsync(true));

        Assert.True(await multiroom.SetLatencyAsync(40, 200));
        Assert.Equal((40, 200), await multiroom.GetLatencyAsync());

        Assert.True(await multiroom.ExpandAsync("1800.1200298.OTHER@products.vendor.example"));
        Assert.True(await multiroom.UnexpandMultiroomAsync("1800.1200298.OTHER@products.vendor.example"));
        Assert.False(await multiroom.UnexpandMultiroomAsync("1800.1200298.OTHER@products.vendor.example"));
    }
}
