using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>The user turns multiroom off and on, sets its latency, and lets the other product it sees listen to this one and stop again.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class MultiroomTests
{
    [Fact]
    public async Task SettingsAndAListenerAreKeptByTheLeader()
    {
        using var job = new MozartJob(partner: true);
        var multiroom = (await job.ConnectAsync()).Multiroom;
        var other = (await job.ConnectedAsync(job.PartnerSerial)).ProductInfo.JabberId;
        Assert.Equal(other, Assert.Single(await multiroom.GetPossiblePeersAsync()));

        Assert.True(await multiroom.SetIsDranolorEnabledAsync(false));
        Assert.False(await multiroom.GetIsDranolorEnabledAsync());
        Assert.False(await multiroom.ExpandAsync(other));
        Assert.True(await multiroom.SetIsDranolorEnabledAsync(true));

        Assert.True(await multiroom.SetLatencyAsync(40, 200));
        Assert.Equal((40, 200), await multiroom.GetLatencyAsync());

        Assert.True(await multiroom.ExpandAsync(other));
        Assert.True(await multiroom.UnexpandMultiroomAsync(other));
        Assert.False(await multiroom.UnexpandMultiroomAsync(other));
    }
}
