using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using DeviceInfo = OneApp.Core.Models.Product.Device.DeviceInfo;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Support;
using OneApp.Interfaces;
using OneApp.Managers;
using OneApp.PageModels.Menu.Support;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Strings;
using System.Text.Json;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>Support for a signed-in user, through the managers the pages use.</summary>
[Collection(AppJoin.Globals)]
public class SupportTests
{
    private static async Task<AppJoin> SignedInAsync()
    {
        var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        return app;
    }

    [Fact]
    public async Task AChosenStoreBecomesThePreferredDealerAndAnUnknownOneIsRefused()
    {
        using var app = await SignedInAsync();
        var dealers = app.Get<IDealerManager>();

        var store = Assert.Single(await dealers.GetDealerCitiesByCountryListAsync("Germany"));
        Assert.False(await dealers.SavePreferredDealerAsync("no-such-dealer"));
        Assert.True(await dealers.SavePreferredDealerAsync(store.DealerId));

        var preferred = await dealers.GetPreferredDealerAsync();
        Assert.Equal((store.DealerId, store.Name, true), (preferred.DealerId, preferred.DealerName, preferred.IsUserSelected));
    }

    [Fact]
    public async Task AMessageToSupportIsTaken()
    {
        using var app = await SignedInAsync();

        Assert.True(await app.Get<ISupportGateway>().SubmitFeedbackAsync(new CloudApiRegisterFeedbackModel { UserTitle = "Sound", UserMessage = "No sound", FeedbackType = "Issue", IsAppFeedback = true }));
    }

    [Fact]
    public async Task AMessageAboutTheAppItselfOpensWithTheAppChosen()
    {
        using var app = await SignedInAsync();
        var page = app.Get<MenuSendUsAMessagePageModel>();

        // What OnSend keeps for the app entry: no product.
        await page.SetParametersAsync(new Dictionary<string, string> { [MenuSendUsAMessagePageModel.UserFeedbackKey] = JsonSerializer.Serialize(new UserFeedback { Category = "Sound" }) });
        Assert.Equal(FeatureResources.SupportProductApp, page.ProductSelect.Value);
    }

    [Fact]
    public async Task RemoteDiagnosticsAreAllowedForTheChosenHoursUntilWithdrawn()
    {
        using var app = await SignedInAsync();
        var consent = app.Get<IAllowRemoteDiagnosticsManager>();
        Assert.False((await consent.GetIsAllowedRemoteDiagnosticsAsync()).HasConsent);

        Assert.True(await consent.UpdateAllowRemoteDiagnosticsAsync(true, 48));
        var given = await consent.GetIsAllowedRemoteDiagnosticsAsync();
        Assert.Equal((true, 2), (given.HasConsent, given.ConsentPeriodInDays));

        Assert.True(await consent.UpdateAllowRemoteDiagnosticsAsync(false, 48));
        Assert.False((await consent.GetIsAllowedRemoteDiagnosticsAsync()).HasConsent);
    }

    [Fact]
    public async Task AnInstallersAccessCodeIsListedUntilRevoked()
    {
        using var app = await SignedInAsync();
        var repository = app.Get<IRepository>();

        var code = await repository.GenerateAccountControlAccessCodeAsync();
        Assert.Equal(code.PinCode, Assert.Single(await repository.GetAccountControlAccessCodesAsync()).PinCode);
        Assert.True(await repository.RevokeAccountControlAccessCodesAsync(code.PinCode));
        Assert.Empty(await repository.GetAccountControlAccessCodesAsync());
    }

    [Fact]
    public async Task AnOwnedProductsExtendedWarrantyIsActivatedOnce()
    {
        using var app = await SignedInAsync();
        var repository = app.Get<IRepository>();
        Assert.False((await repository.GetDeviceIxnerenEligibilityAsync("12345678")).IsEligible);
        await repository.PostAccountDeviceAsOwnerAsync(new DeviceInfo { SerialNumber = "12345678", FriendlyName = "Living room", TypeNumber = "1644" });
        Assert.True((await repository.GetDeviceIxnerenEligibilityAsync("12345678")).IsEligible);

        var contact = new OneApp.Core.Models.Accounts.ContactInfo { Email = AppJoin.TestEmail, FirstName = "Test", LastName = "User" };
        Assert.True((await repository.ActivateIxneRenForProductAsync("12345678", contact, contact, contact, false)).IsActivated);
        var after = await repository.GetDeviceIxnerenEligibilityAsync("12345678");
        Assert.Equal((false, true), (after.IsEligible, after.ExtendedWarrantyAlreadyActive));
    }

    [Fact]
    public async Task AFoundStationBecomesAFavouriteWithItsStreams()
    {
        using var app = await SignedInAsync();
        var radio = app.Get<INetRadioClient>();

        var found = await radio.SearchAsync("jazz", filterByCurrentCountry: false);
        var station = found.Items.First();
        Assert.True(await radio.AddFavoriteAsync(new AppRadio(station), 0));

        var favorites = await radio.GetFavoritesAsync();
        Assert.Equal(station.Id, Assert.Single(favorites.Result).Id);
        Assert.NotEmpty(await app.Get<IRepository>().GetStationStreamListAsync(station.Id));
    }

    [Fact]
    public async Task TheAppsLogsAreUploadedAndConfirmed()
    {
        using var app = await SignedInAsync();
        // As the app's start does (ConfigureLogging), into the phone's folder.
        OneApp.Logging.LoggerFactory.ConfigureLogging(new OneApp.Logging.PlatformLoggerFactory(app.Get<OneApp.Utilities.IO.IFileSystem>().AppFolderPath));
        OneApp.Logging.LoggerFactory.CreateLogger("Test").Info("a line for support");

        Assert.True(await app.Get<IAppLogsProvider>().UploadAppLogsToPHCAsync());
    }
}
