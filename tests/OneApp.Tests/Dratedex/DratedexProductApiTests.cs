using System.Net.Http;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Network;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Managers.Info;
using OneApp.Dratedex.Managers.Network;
using OneApp.Logging;
using OneApp.Core.Models.Product.InputSignal;
using OneApp.Dratedex.Managers.InputSignal;
using Xunit;

namespace OneApp.Tests.Dratedex;

public class DratedexProductApiTests
{
    private static BnrProtocolApi Product(FakeProductHttp http) =>
        new(new ProductInfo { IpAddress = "127.0.0.1" }, http);

    // Product info: the address shown is the one of the interface the product says is active.
    [Fact]
    public async Task NetworkSettingsShowTheActiveInterfaceAddress()
    {
        var http = new FakeProductHttp(new()
        {
            ["/RalvinexDevice/networkSettingsProfile"] =
                "{\"networkSettings\":{\"activeInterface\":\"wireless\",\"interfaces\":{" +
                "\"wired\":{\"status\":\"inactive\",\"ipv4\":{\"address\":\"10.0.0.2\"}}," +
                "\"wireless\":{\"status\":\"connected\",\"activeNetwork\":{\"ssid\":\"Home\",\"quality\":\"good\",\"rssi\":-48,\"ipv4\":{\"address\":\"192.168.1.20\"}}}}}}"
        });

        var settings = await new DratedexNetworkSettingsManager(Product(http).DeviceApi).GetNetworkSettingsAsync();

        Assert.Equal("192.168.1.20", settings.IpAddress);
        Assert.Equal(NetworkInterfaceStatus.Connected, settings.WifiStatus);
        Assert.Equal(NetworkInterfaceStatus.Inactive, settings.EthernetStatus);
        Assert.Equal(-48, settings.RssiLevel);
    }

    // A product that does not answer gives empty settings rather than an error.
    [Fact]
    public async Task NetworkSettingsOfAnUnansweredProductAreEmpty()
    {
        var settings = await new DratedexNetworkSettingsManager(Product(new FakeProductHttp(new())).DeviceApi).GetNetworkSettingsAsync();

        Assert.Equal(string.Empty, settings.IpAddress);
        Assert.Null(settings.RssiLevel);
    }

    // Rename: the new name is put to the device's friendly-name path and kept on the product.
    [Fact]
    public async Task RenamingPutsTheNameToTheDevice()
    {
        var http = new FakeProductHttp(new() { ["/RalvinexDevice/device/productFriendlyName"] = "{}" });
        var productInfo = new ProductInfo { IpAddress = "127.0.0.1" };
        var manager = new DratedexDeviceInfoManager(new BnrProtocolApi(productInfo, http).DeviceApi, productInfo);

        Assert.True(await manager.SetFriendlyNameAsync("Kitchen"));

        Assert.NotEmpty(http.Requests);
        Assert.All(http.Requests, request =>
        {
            Assert.Equal(HttpMethod.Put, request.Method);
            Assert.Equal("/RalvinexDevice/device/productFriendlyName", request.Path);
            Assert.Contains("\"Kitchen\"", request.Body);
        });
        Assert.Equal("Kitchen", productInfo.FriendlyName);
    }

    // Notifications are dispatched by their type; a type the app does not know becomes an unknown
    // notification, and so does a missing one.
    [Fact]
    public void NotificationsAreTypedByTheirTypeName()
    {
        var parser = new NotificationParser(LoggerFactory.CreateLogger("test"), new ProductInfo());

        Assert.IsType<VolumeNotification>(NotificationType.ConstructFromRawNotification(new RawNotification { Type = "VOLUME" }, parser));
        Assert.IsType<UnknownNotification>(NotificationType.ConstructFromRawNotification(new RawNotification { Type = "NO_SUCH_TYPE" }, parser));
        Assert.IsType<UnknownNotification>(NotificationType.ConstructFromRawNotification(null, parser));
    }

    // Signal info: an indicator the app does not know reads as unknown; the one it knows is still shown.
    [Fact]
    public async Task AnUnknownDolbyIndicatorLeavesTheKnownOneShown()
    {
        var http = new FakeProductHttp(new()
        {
            ["/RalvinexZone/Zone/InputSignal/"] =
                "{\"inputSignal\":{\"dolbyIndicators\":{\"requiredIndicator\":\"dolbyAtmos\",\"additionalIndicator\":\"none\"}}}"
        });

        var info = await new DratedexInputSignalManager(Product(http).ZoneApi, new FakeNotifyClient()).GetInputSignalInfoAsync();

        Assert.Equal(DolbyIndicator.DolbyAtmos, info.DolbyIndicators.RequiredIndicator);
        Assert.Equal(DolbyIndicator.Unknown, info.DolbyIndicators.AdditionalIndicator);
    }
}
