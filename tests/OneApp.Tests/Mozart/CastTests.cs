using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// The Mozart product's cast page (ProductInfoCastViewModel) reads the cast version and consents from the product;
/// the user accepts the cast terms (AcceptChromecastTermsTask) and stops sharing usage data; the app reads both back.
/// </summary>
[Collection(Jobs.AppJoin.Globals)]
public class CastTests
{
    [Fact]
    public async Task CastTermsAndUsageSharingReachTheProductAndReadBack()
    {
        using var job = new MozartJob();
        var cast = (await job.ConnectAsync()).Sources.ChromeCast;

        var info = await cast.GetChromeCastSetupInfoAsync();
        Assert.False(string.IsNullOrEmpty(info.CastVersion));
        Assert.False(info.HasAcceptedTermsAndConditions);

        Assert.True(await cast.AcceptTermsAndConditionsAsync(info));
        Assert.True(await cast.SetShareUsageDataAsync(info, true));
        Assert.True(await cast.SetShareUsageDataAsync(info, false));

        info = await cast.GetChromeCastSetupInfoAsync();
        Assert.Equal((true, false), (info.HasAcceptedTermsAndConditions, info.HasShareUsageData));
    }
}
