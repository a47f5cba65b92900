using Android.App;
using OneApp.Core.Interfaces;
using Plugin.FirebasePushNotifications;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>Signed in, the phone's push token is registered with the cloud; a message the phone hands over is
/// shown as a notification whose tap opens the app with its action, and one without a body is not shown.</summary>
[Collection(AppJoin.Globals)]
public class PushNotificationTests
{
    [Fact]
    public async Task AMessageIsShownWithItsActionAndOneWithoutABodyIsNot()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAndroidPushNotificationService>().InitializeAsync();
        Assert.True(await app.Get<IPushNotificationClient>().RegisterForNotificationsAsync());

        var shown = new List<Notification>();
        void Show(int id, Notification notification) => shown.Add(notification);
        NotificationManager.Notified += Show;
        FirebasePushNotificationManager.Deliver(new Dictionary<string, object> { ["title"] = "For you", ["body"] = "New", ["action"] = "PersonalizedFeed", ["parameters"] = "[\"welcome\"]" });
        FirebasePushNotificationManager.Deliver(new Dictionary<string, object> { ["title"] = "No body", ["action"] = "MaintenanceMessage", ["parameters"] = "[]" });
        NotificationManager.Notified -= Show;

        var notification = Assert.Single(shown);
        Assert.Equal(("For you", "New"), (notification.Title, notification.Text));
        Assert.Equal(("PersonalizedFeed", "[\"welcome\"]"), (notification.ContentIntent.Intent.GetStringExtra("action"), notification.ContentIntent.Intent.GetStringExtra("parameters")));
    }
}
