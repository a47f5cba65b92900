using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Accounts;
using OneApp.Managers.Data.Cache;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// Creating an account and resetting its password, as CreateAccountPageModel and ResetPasswordPageModel call the cloud. Signed in first: with no
/// token on the phone the app looks in the platform's older secure store, which a test host lacks.
/// </summary>
[Collection(AppJoin.Globals)]
public class AccountTests
{
    [Fact]
    public async Task ANewAccountCanSignInAndItsAddressCannotBeRegisteredAgain()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var registration = new Registration { Email = "new.user@oneapp.test", FirstName = "New", LastName = "User", Password = "Secret123", PasswordRepeated = "Secret123", Language = "en", CountryCode = "dk" };

        var created = await app.Get<IRepository>().RegisterAsync(registration, false);
        Assert.True(created.IsSuccess);
        Assert.False(string.IsNullOrEmpty(created.Data.UserId));
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(registration.Email, registration.Password)).ErrorMessage);

        var again = await app.Get<IRepository>().RegisterAsync(registration, false);
        Assert.Equal((false, "Error_EmailAlreadyInUse"), (again.IsSuccess, again.ErrorCode));
    }

    [Fact]
    public async Task AResetIsSentOnlyToAnAccountsAddress()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var repository = app.Get<IRepository>();

        var sent = await repository.ResetPasswordAsync(new ForgotEmail { Email = AppJoin.TestEmail });
        Assert.Equal((AppJoin.TestEmail, true), (sent.Email, sent.EmailSent));
        Assert.False((await repository.ResetPasswordAsync(new ForgotEmail { Email = "nobody@oneapp.test" })).EmailSent);
    }

    [Fact]
    public async Task AnAccountKeptByTheCacheHasItsCountryCodeInUpperCaseAndItsLanguageInLowerCase()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var cache = app.Get<ICache<Account>>();
        await cache.InitializeAsync();
        var account = cache.Get();
        account.ContactInfo.CountryCode = "us";
        account.ContactInfo.Language = "EN";

        await cache.SetAsync(account);

        Assert.Equal(("US", "en"), (cache.Get().ContactInfo.CountryCode, cache.Get().ContactInfo.Language));
        Assert.Equal("US", (await app.Get<IRepository>().GetAccountAppInfoAsync()).Contact.CountryCode);
    }

    [Fact]
    public void ANewPasswordItsConfirmationDoesNotMatchCannotBeSaved()
    {
        using var app = new AppJoin();
        var page = app.Get<OneApp.PageModels.Menu.Account.MenuAccountPasswordViewModel>();
        (page.CurrentPassword.Value, page.NewPassword.Value, page.NewPasswordConfirm.Value) = (AppJoin.TestPassword, "Secret123", "Secret124");

        Assert.False(page.SaveCommand.CanExecute(null));
    }
}
