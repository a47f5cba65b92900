using System.Diagnostics;
using System.Text.Json;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.PageModels.Features.Products.InfoDetails;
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

    [Fact]
    public async Task AUsageSharingTheProductDidNotTakeTurnsTheSwitchBack()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();
        var page = new ProductInfoCastViewModel(job.App.Get<IProductList>(), job.App.Get<INavigationService>(), job.App.Get<IConnectedAudioInfoManager>(), job.App.Get<IExternalAppService>());
        await page.SetParametersAsync(new Dictionary<string, string> { [ProductInfoCastViewModel.ParameterKey] = JsonSerializer.Serialize(product.ProductInfo) });
        await page.LoadAsync();
        for (var waited = Stopwatch.StartNew(); page.VersionNumber is null && waited.Elapsed < TimeSpan.FromSeconds(10); await Task.Delay(100)) { }

        // The product goes out of reach, then the user turns sharing on.
        product.ProductInfo.IpAddress = "127.0.0.1:1";
        page.UsageSwitchCellViewModel.Value = true;
        for (var waited = Stopwatch.StartNew(); page.UsageSwitchCellViewModel.Value && waited.Elapsed < TimeSpan.FromSeconds(10); await Task.Delay(100)) { }

        Assert.False(page.UsageSwitchCellViewModel.Value);
    }
}
