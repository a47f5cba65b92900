using System.Net.Http;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Managers.Software;
using Xunit;

namespace OneApp.Tests.Dratedex;

public class DratedexSoftwareUpdateTests
{
    private const string ProfilePath = "/RalvinexDevice/softwareUpdateProfile";
    private const string StatePath = "/RalvinexDevice/softwareUpdateProfile/softwareUpdate/state";

    private static string Profile(string state, string? version = null) =>
        "{\"softwareUpdate\":{\"state\":{\"state\":\"" + state + "\"" +
        (version == null ? string.Empty : ",\"updateInfo\":{\"version\":\"" + version + "\"}") +
        ",\"_links\":{\"/relation/modify\":{\"href\":\"" + StatePath + "\"}}},\"mode\":{\"mode\":\"automatic\"}}}";

    // Software update: an idle product is told to check, and the version it then offers is reported.
    [Fact]
    public async Task AnIdleProductIsToldToCheckAndItsOfferIsReported()
    {
        var http = new FakeProductHttp(
            new() { [ProfilePath] = Profile("idle"), [StatePath] = "{}" },
            (method, path, answers) =>
            {
                if (method == HttpMethod.Put && path == StatePath)
                    answers[ProfilePath] = Profile("updateAvailable", "2.5.1");
            });
        var productInfo = new ProductInfo { IpAddress = "127.0.0.1" };
        var manager = new DratedexSoftwareUpdateManager(null, new BnrProtocolApi(productInfo, http).DeviceApi, productInfo, new FakeNotifyClient());

        var info = await manager.CheckForUpdateAvailableAsync();

        Assert.True(info.HasUpdate);
        Assert.Equal("2.5.1", info.NewSoftwareVersion);
        Assert.False(info.IsInManualMode);
        var put = Assert.Single(http.Requests, r => r.Method == HttpMethod.Put);
        Assert.Contains("checkingForUpdates", put.Body);
    }

    // A product that is already downloading is not told to check again.
    [Fact]
    public async Task ADownloadingProductIsNotToldToCheck()
    {
        var http = new FakeProductHttp(new() { [ProfilePath] = Profile("downloading", "2.5.1") });
        var productInfo = new ProductInfo { IpAddress = "127.0.0.1" };
        var manager = new DratedexSoftwareUpdateManager(null, new BnrProtocolApi(productInfo, http).DeviceApi, productInfo, new FakeNotifyClient());

        var info = await manager.CheckForUpdateAvailableAsync();

        Assert.Equal("2.5.1", info.NewSoftwareVersion);
        Assert.DoesNotContain(http.Requests, r => r.Method == HttpMethod.Put);
    }
}
