using System.Text.RegularExpressions;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.FeatureFlags;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// As the pages call the cloud: changing the password and e-mail, deleting the account,
/// integration codes, giving and taking control of an account, social sign-in through the cloud's delegated page, the developer flag.
/// </summary>
[Collection(AppJoin.Globals)]
public class AccountControlTests
{
    private static async Task<AppJoin> SignedInAsync()
    {
        var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        return app;
    }

    [Fact]
    public async Task APasswordChangesOnlyWithTheCurrentOneAndAnEmailChangeWaitsForConfirmation()
    {
        using var app = await SignedInAsync();
        var repository = app.Get<IRepository>();

        Assert.Equal(ChangePasswordResponse.WrongCurrentPassword, await repository.ChangeAccountPasswordAsync("Wrong1234", "NewPassw0rd!"));
        Assert.Equal(ChangePasswordResponse.Success, await repository.ChangeAccountPasswordAsync(AppJoin.TestPassword, "NewPassw0rd!"));
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, "NewPassw0rd!")).ErrorMessage);

        Assert.Equal((true, true), await repository.ChangeAccountEmailAsync("new.address@oneapp.test"));
        var user = await repository.GetUserAsync();
        Assert.Equal((AppJoin.TestEmail, "new.address@oneapp.test"), (user.Email, user.UnconfirmedEmail));
    }

    [Fact]
    public async Task ADeletedAccountsTokenIsRefusedAndItsAddressMakesANewAccount()
    {
        using var app = await SignedInAsync();
        var repository = app.Get<IRepository>();
        var token = app.Get<IAccessTokenStorage>().AccessToken;

        Assert.True(await repository.DeleteAccountAsync());
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", token);
        Assert.Equal(System.Net.HttpStatusCode.Unauthorized, (await client.GetAsync(app.BaseUrl + "/api/v1/user")).StatusCode);
        var again = new Registration { Email = AppJoin.TestEmail, FirstName = "T", LastName = "U", Password = "Secret123", PasswordRepeated = "Secret123", Language = "en", CountryCode = "US" };
        Assert.True((await repository.RegisterAsync(again, false)).IsSuccess);
    }

    [Fact]
    public async Task TheGivenCodeIsShownAgainAndTakesControlOfTheAccount()
    {
        using var app = await SignedInAsync();
        var repository = app.Get<IRepository>();

        var code = await repository.GenerateAccountControlAccessCodeAsync();
        Assert.Matches(new Regex(@"^\d{3}-\d{3}-\d{3}$"), code.PinCode);
        // What the give-control pages look for on the next visit.
        Assert.Equal(code.PinCode, Assert.Single(await repository.GetAccountControlAccessCodesAsync(), a => a.Purpose == AccountAccessPurpose.GiveAccess).PinCode);

        Assert.Null(await repository.LoginAsImpersonatorAsync("000-000-000"));
        var control = await repository.LoginAsImpersonatorAsync(code.PinCode);
        Assert.False(string.IsNullOrEmpty(control.AccessToken));
        Assert.True(DateTime.Parse(control.ExpiresTime) > DateTime.Now.AddDays(6));
    }

    [Fact]
    public async Task AnIntegrationCodeIsListedAsOneAndGoesWhenDeleted()
    {
        using var app = await SignedInAsync();
        var repository = app.Get<IRepository>();

        var code = await repository.GenerateThirdPartyIntegrationAccessCodeAsync("Home Assistant");
        // What the integrations page lists.
        Assert.Equal(code.PinCode, Assert.Single(await repository.GetAccountControlAccessCodesAsync(), a => a.Purpose == AccountAccessPurpose.ThirdPartyIntegration).PinCode);
        Assert.True(await repository.RevokeAccountControlAccessCodesAsync(code.PinCode));
        Assert.Empty(await repository.GetAccountControlAccessCodesAsync());
    }

    [Fact]
    public async Task GoogleSignInPassesTheCloudsSignInPageAndItsTokenTradesForTheClouds()
    {
        // What the phone's user types when the page asks (the host's sign-in browser reads it once).
        Environment.SetEnvironmentVariable("ONEAPP_HOST_SIGNIN", $"{AppJoin.TestEmail}:{AppJoin.TestPassword}");
        using var app = new AppJoin();

        Assert.True(await app.Get<ISocialLoginManager>().PerformGoogleLoginAsync());
        var tokens = app.Get<IAccessTokenStorage>();
        Assert.True(tokens.IsSignedIn());

        var traded = await app.Get<IOAuthTokenRequester>().AuthenticateByExternalProviderAsync(new ExternalProviderToken { Token = tokens.AccessToken, Provider = "Google" });
        Assert.False(traded.IsError);
    }

    [Fact]
    public async Task TheDeveloperFlagReachesOnlyTheAccountTheCloudNames()
    {
        Environment.SetEnvironmentVariable("ONEAPP_CLOUD_FEATURE_FLAGS", AppJoin.TestEmail + ":OneApp.IAmDeveloper");
        AppJoin app;
        try
        {
            app = await SignedInAsync();
        }
        finally
        {
            Environment.SetEnvironmentVariable("ONEAPP_CLOUD_FEATURE_FLAGS", null);
        }
        using (app)
        {
            var flags = app.Get<IFeatureFlagManager>();
            Assert.True(await flags.LoadFeatureFlagsAsync());
            Assert.True(flags.IAmDeveloperEnabled(EvaluationContext.WithoutProductContext));
            // Its menu's forms list page opens on an account without products.
            Assert.NotNull(app.Get<OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms.FormsListItemsViewModel>());

            var other = new Registration { Email = "other@oneapp.test", FirstName = "O", LastName = "U", Password = "Secret123", PasswordRepeated = "Secret123", Language = "en", CountryCode = "dk" };
            Assert.True((await app.Get<IRepository>().RegisterAsync(other, false)).IsSuccess);
            Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(other.Email, other.Password)).ErrorMessage);
            Assert.True(await flags.LoadFeatureFlagsAsync());
            Assert.False(flags.IAmDeveloperEnabled(EvaluationContext.WithoutProductContext));
        }
    }

    [Fact]
    public void AContactWithOnlyALastNameHasItsInitial()
    {
        // The contact form saves with a first or a last name.
        Assert.Equal("U", StringExtensions.GetInitialsFromName("", "User"));
    }
}
