// Stand-in for the OneApp cloud: the identity server's token, userinfo and revocation endpoints
// (a plain sign-in stand-in: password grant for the accounts in Store) and the
// api/v1 paths the app calls on its start path and for its account, products, locations and
// personal feed (the other jobs' paths are in CloudAppSupport.cs). JSON as the app reads it (System.Text.Json web defaults: camelCase, enums as
// numbers); a failed call answers {"errorCode": "..."} with its status.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;

namespace OneAppCloud
{
    public record LocationBody(string Name, string CountryCode, Dictionary<string, string> Metadata);
    public record ZoneBody(string Name, Dictionary<string, string> Metadata);
    public record FeedItemChange(bool IsRead, bool IsActedOn, bool IsDismissed);

    public static partial class CloudApp
    {
        static readonly JsonSerializerOptions WebJson = new(JsonSerializerDefaults.Web);

        /// <summary>Builds the server; url is used unless --urls is given in args.</summary>
        public static WebApplication Build(string[] args, string url, Store store = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(url);
            }
            builder.Services.AddSingleton(store ?? new Store());
            var app = builder.Build();

            app.MapPost("/identity/connect/token", async (HttpContext http, Store db) =>
            {
                var form = await http.Request.ReadFormAsync();
                if (string.IsNullOrEmpty(ClientId(http, form)))
                {
                    return TokenError("invalid_client", null, StatusCodes.Status401Unauthorized);
                }
                Session session;
                switch (form["grant_type"].ToString())
                {
                    case "password":
                        var account = db.FindAccount(form["username"], form["password"]);
                        if (account == null)
                        {
                            return TokenError("invalid_grant", "invalid_username_or_password");
                        }
                        session = db.OpenSession(account);
                        break;
                    default:
                        session = OtherGrant(db, form, out var error, out var description);
                        if (session == null)
                        {
                            return TokenError(error, description);
                        }
                        break;
                }
                return Results.Json(new Dictionary<string, object>
                {
                    ["access_token"] = session.AccessToken,
                    ["token_type"] = "Bearer",
                    ["expires_in"] = (int)db.AccessTokenLifetime.TotalSeconds,
                    ["refresh_token"] = session.RefreshToken,
                    ["scope"] = form["scope"].ToString(),
                    ["email"] = session.Account.Email,
                });
            });

            app.MapGet("/identity/connect/userinfo", (HttpContext http, Store db) =>
                Bearer(http, db) is { } session
                    ? Results.Json(new Dictionary<string, object> { ["sub"] = session.Account.Id, ["email"] = session.Account.Email })
                    : Results.Unauthorized());

            app.MapPost("/identity/connect/revocation", async (HttpContext http, Store db) =>
            {
                var form = await http.Request.ReadFormAsync();
                if (string.IsNullOrEmpty(ClientId(http, form)))
                {
                    return TokenError("invalid_client", null, StatusCodes.Status401Unauthorized);
                }
                db.Revoke(form["token"]);
                return Results.Ok();
            });

            // Paths every app may call, signed in or not.
            var api = app.MapGroup("/api/v1");

            api.MapGet("mobileapp/ping", () => Results.Ok());

            api.MapGet("mobileapp/version/check", (string applicationVersion) => Json(new
            {
                // An app older than the minimum version must upgrade.
                ShouldUpgrade = Version.TryParse(applicationVersion, out var version) && version < Version.Parse(Store.MinimumAppVersion),
                LatestVersion = Store.LatestAppVersion,
                LatestVersionReleaseDate = Store.LatestAppVersionReleaseDate,
                MinimumVersion = Store.MinimumAppVersion,
            }));

            api.MapGet("featureflags", (HttpContext http, Store db) => Json(FlagsFor(http, db)));

            api.MapGet("productmetadata/producttypes", (HttpContext http, Store db) =>
            {
                string json = JsonSerializer.Serialize(db.ProductTypes, WebJson);
                string eTag = "\"" + Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(json)))[..16] + "\"";
                http.Response.Headers.ETag = eTag;
                return http.Request.Headers.IfNoneMatch.Contains(eTag)
                    ? Results.StatusCode(StatusCodes.Status304NotModified)
                    : Results.Content(json, "application/json");
            });

            // Paths of the signed-in account: the bearer token names it.
            var user = app.MapGroup("/api/v1").AddEndpointFilter(async (context, next) =>
            {
                var session = Bearer(context.HttpContext, context.HttpContext.RequestServices.GetRequiredService<Store>());
                if (session == null)
                {
                    return Error(StatusCodes.Status401Unauthorized, "Error_Unauthorized");
                }
                context.HttpContext.Items[nameof(Account)] = session.Account;
                return await next(context);
            });

            user.MapGet("user", (HttpContext http) => Locked(http, me => Json(User(me))));

            user.MapDelete("user", (HttpContext http, Store db) => Locked(http, me => Json(new { Result = db.DeleteAccount(me) })));

            user.MapGet("user/account/oneapp", (HttpContext http, Store db) => Locked(http, me => Json(new
            {
                Account = new { me.Created, me.Email, me.Id },
                me.Contact,
                FeatureFlags = FlagsFor(http, db),
                me.Options,
                TermsAndPrivacy = Terms(me),
                User = User(me),
            })));

            user.MapPut("user/contact", (HttpContext http, JsonObject contact) => Locked(http, me => Json(me.Contact = contact)));

            user.MapGet("user/account/options", (HttpContext http) => Locked(http, me => Json(me.Options)));

            user.MapPut("user/account/options", (HttpContext http, JsonObject options) => Locked(http, me => Json(me.Options = options)));

            user.MapPost("user/account/mobile", (HttpContext http, JsonObject mobile) => Locked(http, me =>
            {
                me.MobileSignIns[mobile["installationId"]?.ToString() ?? ""] = mobile;
                return Json(new { Result = true, UploadAppLogOnStart = false });
            }));

            user.MapGet("user/terms_privacypolicy", (HttpContext http) => Locked(http, me => Json(Terms(me))));

            user.MapPost("user/terms_privacypolicy", (HttpContext http, string type, string acceptedRevision) => Locked(http, me =>
            {
                switch (type)
                {
                    case "Terms" when acceptedRevision == Store.CurrentTermsRevision:
                        me.AcceptedTermsRevision = acceptedRevision;
                        return Json(new { Result = true });
                    case "PrivacyPolicy" when acceptedRevision == Store.CurrentPrivacyPolicyRevision:
                        me.AcceptedPrivacyPolicyRevision = acceptedRevision;
                        return Json(new { Result = true });
                    default:
                        return Error(StatusCodes.Status400BadRequest, "Error_InvalidRevision");
                }
            }));

            user.MapGet("devices", (HttpContext http) => Locked(http, me => Json(me.Devices.Values)));

            // Relation as the app's DeviceRelationDto number: 0 owner, 1 user.
            foreach (var (path, relation) in new[] { ("owner", 0), ("user", 1) })
            {
                user.MapPost("devices/{serial}/pair/" + path, (HttpContext http, string serial, JsonObject device) => Locked(http, me =>
                {
                    device["serial"] = serial;
                    device["serialNumber"] = serial;
                    device["relation"] = relation;
                    device["lastUpdated"] = DateTime.UtcNow;
                    device["isReloved"] ??= false;
                    me.Devices[serial] = device;
                    return Json(device);
                }));
            }

            user.MapPut("devices/{serial}", (HttpContext http, string serial, JsonObject changes) => Locked(http, me =>
            {
                if (!me.Devices.TryGetValue(serial, out var device))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound");
                }
                foreach (var (key, value) in changes.ToList())
                {
                    if (key is not ("serial" or "serialNumber" or "relation"))
                    {
                        device[key] = value?.DeepClone();
                    }
                }
                device["lastUpdated"] = DateTime.UtcNow;
                return Json(device);
            }));

            user.MapDelete("devices/{serial}", (HttpContext http, string serial) => Locked(http, me =>
            {
                if (!me.Devices.Remove(serial))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound");
                }
                foreach (var zone in me.Locations.SelectMany(l => l.Zones))
                {
                    zone.Devices.Remove(serial);
                }
                return Json(new { Result = true });
            }));

            user.MapGet("devicelocation/locations", (HttpContext http) => Locked(http, me => Json(me.Locations)));

            user.MapPost("devicelocation/locations", (HttpContext http, LocationBody body) => Locked(http, me =>
            {
                var location = new Location { Id = Guid.NewGuid(), Name = body.Name, CountryCode = body.CountryCode, Metadata = body.Metadata };
                me.Locations.Add(location);
                return Json(location);
            }));

            user.MapDelete("devicelocation/locations", (HttpContext http) => Locked(http, me =>
            {
                me.Locations.Clear();
                return Json(new { Result = true });
            }));

            user.MapPut("devicelocation/locations/{id:guid}", (HttpContext http, Guid id, LocationBody body) => Locked(http, me =>
                WithLocation(me, id, location =>
                {
                    location.Name = body.Name ?? location.Name;
                    location.CountryCode = body.CountryCode ?? location.CountryCode;
                    location.Metadata = body.Metadata ?? location.Metadata;
                    return Json(new { Result = true });
                })));

            user.MapDelete("devicelocation/locations/{id:guid}", (HttpContext http, Guid id) => Locked(http, me =>
                WithLocation(me, id, location =>
                {
                    me.Locations.Remove(location);
                    return Json(new { Result = true });
                })));

            user.MapPost("devicelocation/locations/{id:guid}/zones", (HttpContext http, Guid id, ZoneBody body) => Locked(http, me =>
                WithLocation(me, id, location =>
                {
                    var zone = new Zone { Id = Guid.NewGuid(), Name = body.Name, Metadata = body.Metadata };
                    location.Zones.Add(zone);
                    return Json(zone);
                })));

            user.MapPut("devicelocation/locations/{id:guid}/zones/{zoneId:guid}", (HttpContext http, Guid id, Guid zoneId, ZoneBody body) => Locked(http, me =>
                WithZone(me, id, zoneId, (location, zone) =>
                {
                    zone.Name = body.Name ?? zone.Name;
                    zone.Metadata = body.Metadata ?? zone.Metadata;
                    return Json(new { Result = true });
                })));

            user.MapDelete("devicelocation/locations/{id:guid}/zones/{zoneId:guid}", (HttpContext http, Guid id, Guid zoneId) => Locked(http, me =>
                WithZone(me, id, zoneId, (location, zone) =>
                {
                    location.Zones.Remove(zone);
                    return Json(new { Result = true });
                })));

            // The zone's products become the serials sent.
            user.MapPut("devicelocation/locations/{id:guid}/zones/{zoneId:guid}/devices", (HttpContext http, Guid id, Guid zoneId, [FromBody] string[] serials) => Locked(http, me =>
                WithZone(me, id, zoneId, (location, zone) =>
                {
                    zone.Devices = serials.Distinct().ToList();
                    return Json(new { Result = true });
                })));

            user.MapGet("personalizedfeed", (HttpContext http, bool skipRead) => Locked(http, me =>
                Json(me.Feed.Where(item => !item.IsDismissed && !(skipRead && item.IsRead)))));

            user.MapPut("personalizedfeed/{id}", (HttpContext http, string id, FeedItemChange change) => Locked(http, me =>
                WithFeedItem(me, id, item =>
                {
                    item.IsRead = change.IsRead;
                    item.IsActedOn = change.IsActedOn;
                    item.IsDismissed = change.IsDismissed;
                    return Json(new { Result = true });
                })));

            user.MapDelete("personalizedfeed/{id}", (HttpContext http, string id) => Locked(http, me =>
                WithFeedItem(me, id, item =>
                {
                    me.Feed.Remove(item);
                    return Json(new { Result = true });
                })));

            MapSupport(app, api, user);
            MapProducts(app, api, user);
            MapMusic(app, user);
            MapAccount(app, api, user);
            MapSoftware(app);
            MapMaterials(app, api);
            MapLanguagePacks(app);
            MapPush(app, user);
            return app;
        }

        static object User(Account me) => new
        {
            me.Id,
            me.Email,
            HasPassword = me.Password != null,
            IsVerified = true,
            me.UnconfirmedEmail,
            me.SocialLogins,
        };

        static object Terms(Account me) => new
        {
            UserShouldAcceptLatestTerms = me.AcceptedTermsRevision != Store.CurrentTermsRevision,
            UserShouldAcceptLatestPrivacyPolicy = me.AcceptedPrivacyPolicyRevision != Store.CurrentPrivacyPolicyRevision,
            Store.CurrentTermsRevision,
            Store.CurrentPrivacyPolicyRevision,
            LatestAcceptedTermsRevision = me.AcceptedTermsRevision,
            LatestAcceptedPrivacyPolicyRevision = me.AcceptedPrivacyPolicyRevision,
        };

        static IResult WithLocation(Account me, Guid id, Func<Location, IResult> handler) =>
            me.Locations.FirstOrDefault(l => l.Id == id) is { } location ? handler(location) : Error(StatusCodes.Status404NotFound, "Error_LocationNotFound");

        static IResult WithZone(Account me, Guid id, Guid zoneId, Func<Location, Zone, IResult> handler) =>
            WithLocation(me, id, location => location.Zones.FirstOrDefault(z => z.Id == zoneId) is { } zone
                ? handler(location, zone)
                : Error(StatusCodes.Status404NotFound, "Error_ZoneNotFound"));

        static IResult WithFeedItem(Account me, string id, Func<FeedItem, IResult> handler) =>
            me.Feed.FirstOrDefault(f => f.FeedItemId == id) is { } item ? handler(item) : Error(StatusCodes.Status404NotFound, "Error_FeedItemNotFound");

        /// <summary>Runs the handler on the signed-in account, one request at a time per account.</summary>
        static IResult Locked(HttpContext http, Func<Account, IResult> handler)
        {
            var me = (Account)http.Items[nameof(Account)];
            lock (me)
            {
                return handler(me);
            }
        }

        static Session Bearer(HttpContext http, Store db)
        {
            var header = http.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ") ? db.FindByAccessToken(header.Substring("Bearer ".Length)) : null;
        }

        /// <summary>The client from HTTP basic authentication, else from the form.</summary>
        static string ClientId(HttpContext http, IFormCollection form)
        {
            var header = http.Request.Headers.Authorization.ToString();
            if (header.StartsWith("Basic "))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring("Basic ".Length)));
                return Uri.UnescapeDataString(pair.Split(':')[0].Replace('+', ' '));
            }
            return form["client_id"];
        }

        /// <summary>Serialised at once, so the answer is what the store held while locked.</summary>
        static IResult Json(object value, int statusCode = StatusCodes.Status200OK) =>
            Results.Content(JsonSerializer.Serialize(value, WebJson), "application/json", statusCode: statusCode);

        static IResult Error(int statusCode, string errorCode) => Json(new { ErrorCode = errorCode }, statusCode);

        static IResult TokenError(string error, string description, int statusCode = StatusCodes.Status400BadRequest) =>
            Results.Json(new Dictionary<string, string> { ["error"] = error, ["error_description"] = description }, statusCode: statusCode);
    }
}
