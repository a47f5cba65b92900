// Stand-in for the OneApp cloud, continued: push notifications. The app registers its device's push token
// (pushnotifications/register: platform, token, installation) with the signed-in account, which keeps it until
// the app unregisters it (pushnotifications/unregister, answering whether the account had it). Each change is
// printed on the console. The setting --feed-item / ONEAPP_CLOUD_FEED_ITEM ("id|header|message") puts a new item
// on the test account's personal feed, the one a PersonalizedFeed push names.
namespace OneAppCloud
{
    public record PushRegistration(string Platform, string DeviceToken, string InstallationId);

    public partial class Account
    {
        /// <summary>The devices registered for push notifications, by token.</summary>
        public Dictionary<string, PushRegistration> PushRegistrations { get; } = new();
    }

    public static partial class CloudApp
    {
        static void MapPush(WebApplication app, RouteGroupBuilder user)
        {
            if ((app.Configuration["feed-item"] ?? app.Configuration["ONEAPP_CLOUD_FEED_ITEM"])?.Split('|') is { Length: 3 } item)
            {
                app.Services.GetRequiredService<Store>().Accounts[0].Feed.Add(new FeedItem { FeedItemId = item[0], EventTime = DateTime.UtcNow, Category = "Information", Header = item[1], Message = item[2] });
            }

            user.MapPost("pushnotifications/register", (HttpContext http, PushRegistration body) => Locked(http, me =>
            {
                me.PushRegistrations[body.DeviceToken] = body;
                Console.WriteLine($"push: {me.Email} registered {body.Platform} token {body.DeviceToken} (installation {body.InstallationId})");
                return Json(new { Result = true });
            }));

            user.MapPost("pushnotifications/unregister", (HttpContext http, PushRegistration body) => Locked(http, me =>
            {
                bool removed = me.PushRegistrations.Remove(body.DeviceToken);
                Console.WriteLine($"push: {me.Email} unregistered {body.Platform} token {body.DeviceToken}{(removed ? "" : " (not registered)")}");
                return Json(new { Result = removed });
            }));
        }
    }
}
