using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Mail;
using OneApp.Platforms.Android;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.App;

/// <summary>The app's jobs that go to the phone (the host's device services) through its main activity.</summary>
[Collection(AppJoin.Globals)]
public class PhoneServicesTests
{
    [Fact]
    public async Task ABluetoothRequestIsAnsweredThroughTheMainActivityAndAllowedByTheUser()
    {
        using var app = new AppJoin();
        Platform.CurrentActivity = new MainActivity();
        try
        {
            var request = app.Get<IPermissionManager>().TryRequestPermissionIfNeededAsync(PermissionTypesEnum.BLE);

            Assert.True(request.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(request.Result.PermissionStatus.IsGranted);
            // The main thread goes on handing the result to the other permission managers: the app stays until it is done.
            var done = new TaskCompletionSource();
            ((SynchronizationContext)Microsoft.Maui.Dispatching.DispatcherProvider.Current).Post(_ => done.SetResult(), null);
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(10)));
        }
        finally
        {
            Platform.CurrentActivity = null;
            global::Android.App.Application.Context.GrantedPermissions.Clear();
        }
    }

    [Fact]
    public void TheLogMailGoesToTheMailAppWithItsAttachment()
    {
        using var app = new AppJoin();
        var activity = new MainActivity();
        Platform.CurrentActivity = activity;
        var log = Path.GetTempFileName();
        try
        {
            File.WriteAllText(log, "a log line");

            app.Get<IMailComposerService>().SendAttachments([new Attachment([], "OneApp.log", log)]);

            var mail = Assert.Single(activity.StartedActivities).ToString();
            Assert.Contains("act=android.intent.action.SEND_MULTIPLE typ=message/rfc822", mail);
            Assert.Matches(@"android\.intent\.extra\.STREAM=\[content://\S+/OneApp\w*\.log\]", mail);
        }
        finally
        {
            Platform.CurrentActivity = null;
            File.Delete(log);
        }
    }

    [Fact]
    public void CreateAccountsCountryIsThePhonesCountry()
    {
        using var app = new AppJoin();
        var languages = app.Get<ILanguageProvider>();

        Assert.Equal(global::Java.Util.Locale.Default.Country, languages.DeviceCountryCode);
        Assert.False(string.IsNullOrEmpty(languages.ConvertCountryCodeToCountryName(languages.DeviceCountryCode)));
    }

    [Fact]
    public void CreateAccountsLanguageIsCzechOnACzechPhone()
    {
        using var app = new AppJoin();
        var languages = app.Get<ILanguageProvider>();

        var code = languages.CultureCodeOrDefault(new System.Globalization.CultureInfo("cs-CZ"));

        Assert.Equal("Czech", languages.ConvertSupportedIsoLanguageCodeToNativeLanguageName(code));
    }

    [Fact]
    public void AListKeptInThePhonesPreferencesAsJsonIsReadBack()
    {
        using var app = new AppJoin();
        // The app's own store over the phone's preferences (AppJoin gives the app an in-memory one instead).
        var storage = new OneApp.Services.StorageService();

        storage.SerializeAndSavePreference("PhoneServicesTests.Recent", new List<string> { "jazz", "blues" });

        Assert.Equal(["jazz", "blues"], storage.LoadPreference<List<string>>("PhoneServicesTests.Recent"));
    }
}
