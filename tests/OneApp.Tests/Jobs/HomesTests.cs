using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// Homes: a signed-in user makes a home with a room and the joined
/// Wi-Fi, which the cloud keeps (the start empties the local copy and reads it back), then deletes it.
/// </summary>
[Collection(AppJoin.Globals)]
public class HomesTests
{
    [Fact]
    public async Task ANewHomeWithItsRoomComesBackFromTheCloudAtTheNextStartUntilDeleted()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var homes = app.Get<IDeviceLocationManager>();

        var created = await homes.CreateLocationWithProductsAsync("Home", "Living room", new List<IProduct>(), "DK", storeWifiSsid: true);
        await homes.InitializeAsync();

        var home = homes.GetDeviceLocation(created.Id);
        Assert.Equal(("Home", "Home", "DK"), (home.Name, home.Metadata["ssid"], home.CountryCode));
        Assert.Equal("Living room", Assert.Single(home.Zones).Name);

        // Deleting, as the edit page does: the home goes, then the list is refreshed.
        Assert.True(await homes.DeleteLocationAsync(home.Id));
        await homes.RefreshDeviceLocationsAsync();
        Assert.Null(homes.GetDeviceLocation(home.Id));
    }

    [Fact]
    public async Task ADeletedHomeLeavesTheListBeforeTheNextRefresh()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var homes = app.Get<IDeviceLocationManager>();
        var created = await homes.CreateLocationWithProductsAsync("Cabin", "Kitchen", new List<IProduct>(), "DK", storeWifiSsid: false);
        await homes.InitializeAsync();

        Assert.True(await homes.DeleteLocationAsync(created.Id));

        Assert.Null(homes.GetDeviceLocation(created.Id));
    }
}
