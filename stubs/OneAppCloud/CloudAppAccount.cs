// Stand-in for the OneApp cloud, continued: the account's own calls (e-mail and password change,
// marketing permissions, account settings, grouping suggestions for homes), taking control of an
// account with its access code, the delegated social sign-in page (a plain sign-in stand-in: the
// provider signs in a cloud account with its e-mail and password) and the token endpoint's
// externalprovider and refresh_token grants, feature flags served per account (the setting
// --feature-flags / ONEAPP_CLOUD_FEATURE_FLAGS), and what every app reads (the phone's context,
// release notes, a maintenance notice, image packages, the support phone lines file) or sends
// (analytics).
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace OneAppCloud
{
    public record PasswordChangeBody(string CurrentPassword, string NewPassword);

    public record OptIn(bool IsOptIn, DateTime LastUpdated);

    public record SupportLine(string Region, string Country, string Phone, string Info);

    public record ReleaseNotes(string OfficialVersion, string ReleaseDate, string ReleaseNotesMarkdown);

    public partial class Account
    {
        /// <summary>A new address waiting for its owner's confirmation, with the confirmation's token.</summary>
        public string UnconfirmedEmail { get; set; }
        public string EmailConfirmationToken { get; set; }
        /// <summary>Marketing consents by the app's camelCase name (televisionInterest, pushMarketing, ...).</summary>
        public Dictionary<string, OptIn> Marketing { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>Installers' reports on finishing their work on this account (the app's AccountControlFinalizationSummaryDto).</summary>
        public List<JsonObject> FinalizationReports { get; } = new();
        /// <summary>Settings the app keeps in the cloud by key (productorderkey, DeezerCredentials, radioservice, ...).</summary>
        public Dictionary<string, JsonNode> Settings { get; } = new();
        /// <summary>Providers this account signed in with through the delegated sign-in page.</summary>
        public List<string> SocialLogins { get; } = new();
    }

    public partial class Store
    {
        public static readonly string[] MarketingNames = ["televisionInterest", "speakerInterest", "headphoneInterest", "pushMarketing", "surveys", "services"];

        /// <summary>Feature flags served besides FeatureFlags: to every account (Email null) or to one.</summary>
        public List<(string Email, string Name)> AccountFlags { get; } = new();

        /// <summary>The country the phone is in as the cloud sees it (the setting --country / ONEAPP_CLOUD_COUNTRY).</summary>
        public string Country { get; set; } = "us";

        /// <summary>The maintenance notice in force (the setting --maintenance / ONEAPP_CLOUD_MAINTENANCE,
        /// "title|description|read-more URL"), else null.</summary>
        public object Maintenance { get; set; }

        /// <summary>Analytics events as the app sent them, one JSON object each.</summary>
        public List<JsonNode> Analytics { get; } = new();

        /// <summary>Mails the cloud sent: address and the link in it.</summary>
        public List<(string To, string Link)> SentMails { get; } = new();

        /// <summary>Sessions opened with an installer's code: the installer signed in when it was taken.</summary>
        public Dictionary<Session, (Account Installer, string PinCode)> Installers { get; } = new();

        /// <summary>Ends the sessions taken with one of the account's codes.</summary>
        public void EndInstallerSessions(Account account, string pinCode)
        {
            lock (Installers)
            {
                foreach (var session in Installers.Where(i => i.Key.Account == account && i.Value.PinCode == pinCode).Select(i => i.Key).ToList())
                {
                    Installers.Remove(session);
                    Revoke(session.AccessToken);
                }
            }
        }

        /// <summary>Image packages by name; the app's own holds no images (the coloured types' ones: CloudAppMaterials.cs).</summary>
        public Dictionary<string, List<JsonObject>> ImagePackages { get; } = new() { ["oneapp"] = new() };

        public List<ReleaseNotes> ReleaseNotes { get; } = new() { new(LatestAppVersion, LatestAppVersionReleaseDate.ToString("yyyy-MM-dd"), "- First release.") };

        public List<SupportLine> SupportLines { get; } = new()
        {
            new("Europe", "Denmark", "+45 70 00 00 01", "Mon-Fri 9-17"),
            new("Europe", "Germany", "+49 30 0000001", "Mon-Fri 9-17"),
            new("Americas", "United States", "+1 800 000 0001", "Mon-Fri 9-17 EST"),
        };

        /// <summary>The session of a refresh token with a new access token, else null.</summary>
        public Session Refresh(string refreshToken)
        {
            lock (sessions)
            {
                var session = sessions.FirstOrDefault(s => s.RefreshToken == refreshToken);
                if (session != null)
                {
                    NewAccessToken(session);
                }
                return session;
            }
        }

        /// <summary>A session for the account whose installer's code this is, ending with the access it gives.</summary>
        public Session OpenSession(Account account, DateTime until)
        {
            var session = OpenSession(account);
            lock (sessions)
            {
                session.AccessTokenExpiresUtc = until;
                session.AccessToken = Jwt(account, until);
            }
            return session;
        }

        /// <summary>An unsigned JWT (alg none) naming the account: sub, email, exp and a unique id.</summary>
        static string Jwt(Account account, DateTime expires)
        {
            static string Part(object value) => Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(value)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return Part(new { alg = "none", typ = "JWT" }) + "." + Part(new
            {
                sub = account.Id,
                email = account.Email,
                exp = new DateTimeOffset(expires).ToUnixTimeSeconds(),
                jti = NewToken(),
            }) + ".";
        }
    }

    public static partial class CloudApp
    {
        static void MapAccount(WebApplication app, RouteGroupBuilder api, RouteGroupBuilder user)
        {
            var store = app.Services.GetRequiredService<Store>();
            // "OneApp.IAmDeveloper,someone@oneapp.test:OneApp.IxnerenEnabled": a name alone is served to every account.
            foreach (var flag in (app.Configuration["feature-flags"] ?? app.Configuration["ONEAPP_CLOUD_FEATURE_FLAGS"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int colon = flag.LastIndexOf(':');
                store.AccountFlags.Add(colon < 0 ? (null, flag) : (flag[..colon], flag[(colon + 1)..]));
            }
            if ((app.Configuration["maintenance"] ?? app.Configuration["ONEAPP_CLOUD_MAINTENANCE"])?.Split('|') is { Length: >= 2 } notice)
            {
                store.Maintenance = new { Title = notice[0], Description = notice[1], ReadMoreUrl = notice.ElementAtOrDefault(2) ?? "", Updated = DateTime.UtcNow };
            }
            store.Country = app.Configuration["country"] ?? app.Configuration["ONEAPP_CLOUD_COUNTRY"] ?? store.Country;

            // The delegated sign-in page of a social provider: without credentials it shows its form
            // (sent back here by GET) and asks the browser for them (HTTP basic authentication); with
            // the account's e-mail and password, from either, it returns to the app.
            app.MapGet("/delegatelogin", (HttpContext http, Store db, string provider, string returnUrl, string email, string password) =>
            {
                var header = http.Request.Headers.Authorization.ToString();
                if (email == null && header.StartsWith("Basic "))
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring("Basic ".Length))).Split(':', 2);
                    (email, password) = (pair[0], pair.ElementAtOrDefault(1));
                }
                var account = email == null ? null : db.FindAccount(email, password);
                if (account == null)
                {
                    string Attr(string value) => WebUtility.HtmlEncode(value ?? "");
                    http.Response.Headers.WWWAuthenticate = $"Basic realm=\"{provider}\"";
                    return Results.Content(
                        $"<html><body><h1>Sign in with {Attr(provider)}</h1>{(email == null ? "" : "<p>Wrong e-mail or password.</p>")}" +
                        $"<form method=\"get\" action=\"/delegatelogin\"><input type=\"hidden\" name=\"provider\" value=\"{Attr(provider)}\"/>" +
                        $"<input type=\"hidden\" name=\"returnUrl\" value=\"{Attr(returnUrl)}\"/><input name=\"email\" value=\"{Attr(email)}\"/>" +
                        "<input name=\"password\" type=\"password\"/><button type=\"submit\">Sign in</button></form></body></html>",
                        "text/html", statusCode: 401);
                }
                lock (account)
                {
                    if (!account.SocialLogins.Contains(provider))
                    {
                        account.SocialLogins.Add(provider);
                    }
                }
                var session = db.OpenSession(account);
                string target = returnUrl.Contains("://") ? returnUrl : returnUrl + "://";
                return Results.Redirect(target + "?" + string.Join("&", new Dictionary<string, string>
                {
                    ["access_token"] = session.AccessToken,
                    ["refresh_token"] = session.RefreshToken,
                    ["token_type"] = "Bearer",
                    ["expires_in"] = ((int)(session.AccessTokenExpiresUtc - DateTime.UtcNow).TotalSeconds).ToString(),
                }.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value))));
            });

            // The new address waits for the link mailed to it; Result false: the address is taken.
            user.MapPut("user/account/emailchange", (HttpContext http, Store db, string newEmail) =>
            {
                if (string.IsNullOrWhiteSpace(newEmail) || !newEmail.Contains('@'))
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_InvalidEmail");
                }
                bool taken;
                lock (db.Accounts)
                {
                    taken = db.Accounts.Any(a => string.Equals(a.Email, newEmail, StringComparison.OrdinalIgnoreCase));
                }
                return Locked(http, me =>
                {
                    if (!taken)
                    {
                        me.UnconfirmedEmail = newEmail;
                        me.EmailConfirmationToken = Guid.NewGuid().ToString("N");
                        MailConfirmation(http, db, me);
                    }
                    return Json(new { Result = !taken });
                });
            });

            user.MapPost("user/email-verification", (HttpContext http, Store db) => Locked(http, me =>
            {
                if (me.UnconfirmedEmail != null)
                {
                    MailConfirmation(http, db, me);
                }
                return Json(new { Result = me.UnconfirmedEmail != null });
            }));

            user.MapPut("user/account/emailchange/cancel", (HttpContext http) => Locked(http, me =>
            {
                me.UnconfirmedEmail = me.EmailConfirmationToken = null;
                return Json(new { Result = true });
            }));

            // The link in the confirmation mail.
            app.MapGet("/identity/emailchange/confirm", (Store db, string userId, string token) =>
            {
                Account account;
                lock (db.Accounts)
                {
                    account = db.Accounts.FirstOrDefault(a => a.Id == userId);
                }
                if (account == null)
                {
                    return Results.NotFound();
                }
                lock (db.Accounts)
                {
                    lock (account)
                    {
                        if (token == null || token != account.EmailConfirmationToken
                            || db.Accounts.Any(a => string.Equals(a.Email, account.UnconfirmedEmail, StringComparison.OrdinalIgnoreCase)))
                        {
                            return Results.BadRequest();
                        }
                        account.Email = account.UnconfirmedEmail;
                        account.UnconfirmedEmail = account.EmailConfirmationToken = null;
                        return Results.Ok();
                    }
                }
            });

            // A wrong current password is the app's Error_InvalidInput.
            user.MapPut("user/account/passwordchange", (HttpContext http, PasswordChangeBody body) => Locked(http, me =>
            {
                if (me.Password == null || body.CurrentPassword != me.Password)
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_InvalidInput");
                }
                if ((body.NewPassword ?? "").Length < 8)
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_PasswordTooShort");
                }
                me.Password = body.NewPassword;
                return Json(new { Result = true });
            }));

            user.MapGet("user/marketing/permissions", (HttpContext http) => Locked(http, me => Json(Marketing(me))));

            user.MapPut("user/marketing/permissions", (HttpContext http, Dictionary<string, bool> changes) => Locked(http, me =>
            {
                if (changes.Keys.FirstOrDefault(k => !Store.MarketingNames.Contains(k, StringComparer.OrdinalIgnoreCase)) is { } unknown)
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_UnknownPermission");
                }
                foreach (var (name, isOptIn) in changes)
                {
                    me.Marketing[name] = new OptIn(isOptIn, DateTime.UtcNow);
                }
                return Json(Marketing(me));
            }));

            // An unset key answers null.
            user.MapGet("user/account/settings/{key}", (HttpContext http, string key) => Locked(http, me =>
                Json(me.Settings.GetValueOrDefault(key))));

            user.MapPost("user/account/settings/{key}", (HttpContext http, string key, JsonObject value) => Locked(http, me =>
            {
                me.Settings[key] = value;
                return Json(new { Result = true });
            }));

            user.MapDelete("user/account/settings/{key}", (HttpContext http, string key) => Locked(http, me =>
                Json(new { Result = me.Settings.Remove(key) })));

            // Homes to suggest: the account's products that are in no room, in the account's country
            // (the app's DeviceGroupingType 8, SuggestedGrouping).
            user.MapGet("devices/groupings", (HttpContext http) => Locked(http, me =>
            {
                var placed = me.Locations.SelectMany(l => l.Zones).SelectMany(z => z.Devices).ToHashSet();
                var loose = me.Devices.Where(d => !placed.Contains(d.Key)).Select(d => d.Value).ToList();
                return Json(loose.Count == 0
                    ? []
                    : new[] { new { Info = "", Type = 8, GroupCountryCode = me.Contact["countryCode"]?.ToString(), Devices = loose } });
            }));

            // Taking control: the signed-in installer gets a session on the account that gave the code.
            user.MapPost("identity/authenticate/installation/{pin}", (HttpContext http, Store db, string pin) =>
            {
                var installer = (Account)http.Items[nameof(Account)];
                List<Account> accounts;
                lock (db.Accounts)
                {
                    accounts = db.Accounts.ToList();
                }
                foreach (var account in accounts)
                {
                    AccessCode access;
                    lock (account)
                    {
                        access = account.AccessCodes.FirstOrDefault(a => a.Purpose == 2 && a.PinCode == pin && a.PinCodeValidTo > DateTime.UtcNow);
                    }
                    if (access != null)
                    {
                        var session = db.OpenSession(account, access.ValidTo);
                        lock (db.Installers)
                        {
                            db.Installers[session] = (installer, pin);
                        }
                        return Json(new { session.AccessToken, ExpiresTime = access.ValidTo.ToString("o"), SessionCreatedAt = DateTime.UtcNow.ToString("o") });
                    }
                }
                return Error(StatusCodes.Status404NotFound, "Error_AccessNotFound");
            });

            // An installer in control may report on the work before leaving the account.
            user.MapGet("user/account/access/finalization", (HttpContext http, Store db) =>
            {
                var session = Bearer(http, db);
                Account installer;
                lock (db.Installers)
                {
                    installer = session != null && db.Installers.TryGetValue(session, out var taken) ? taken.Installer : null;
                }
                return Locked(http, me => Json(new
                {
                    AllowFinalizationReport = installer != null,
                    CustomerServiceEventContext = installer == null ? null : new
                    {
                        CustomerEmail = me.Email,
                        CustomerUserId = me.Id,
                        PartnerId = (string)null,
                        ServiceUserEmail = installer.Email,
                        ServiceUserId = installer.Id,
                        StoreId = me.PreferredDealerId,
                    },
                }));
            });

            user.MapPost("user/account/access/{pin}/finalize", (HttpContext http, string pin, JsonObject report) => Locked(http, me =>
            {
                if (me.AccessCodes.All(a => a.PinCode != pin))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_AccessNotFound");
                }
                report["pinCode"] = pin;
                me.FinalizationReports.Add(report);
                return Json(new { Result = true });
            }));

            api.MapGet("mobileapp/context", (Store db) => Json(new { CountryCode = db.Country, BaseCdnHost = (string)null }));

            api.MapGet("mobileapp/maintenance/notification", (Store db) => Json(db.Maintenance));

            api.MapGet("mobileapp/release-notes", (Store db) => Json(db.ReleaseNotes));

            api.MapGet("productmetadata/imagepackages/{name}", (Store db, string name) =>
                db.ImagePackages.TryGetValue(name, out var images) ? Json(images) : Error(StatusCodes.Status404NotFound, "Error_ImagePackageNotFound"));

            // Newline-delimited JSON, one event a line.
            api.MapPost("analytics", async (HttpContext http, Store db) =>
            {
                var events = new List<JsonNode>();
                using var reader = new StreamReader(http.Request.Body, Encoding.UTF8);
                try
                {
                    for (string line; (line = await reader.ReadLineAsync()) != null;)
                    {
                        if (line.Trim().Length > 0)
                        {
                            events.Add(JsonNode.Parse(line));
                        }
                    }
                }
                catch (JsonException)
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_InvalidAnalytics");
                }
                lock (db.Analytics)
                {
                    db.Analytics.AddRange(events);
                }
                return Json(new { Result = true });
            });

            // The support phone lines file the call-us page reads, grouped by region.
            app.MapGet("/support/contact-us.json", (Store db) =>
                Json(db.SupportLines.GroupBy(l => l.Region).ToDictionary(g => g.Key, g => g.Select(l => new { l.Country, l.Phone, l.Info }))));
        }

        /// <summary>A grant other than password; null with the error when it fails.</summary>
        static Session OtherGrant(Store db, IFormCollection form, out string error, out string description)
        {
            error = "invalid_grant";
            description = null;
            switch (form["grant_type"].ToString())
            {
                case "refresh_token":
                    return db.Refresh(form["refresh_token"]);
                case "externalprovider":
                    // The provider's token is one the delegated sign-in page gave.
                    var session = db.FindByAccessToken(form["token"]) ?? db.FindByAccessToken(form["identityToken"]);
                    if (session == null)
                    {
                        description = "ERR_NOTREGISTERED";
                        return null;
                    }
                    return db.OpenSession(session.Account);
                default:
                    error = "unsupported_grant_type";
                    return null;
            }
        }

        /// <summary>FeatureFlags plus the flags the setting names for the signed-in account, if any.</summary>
        static List<FeatureFlag> FlagsFor(HttpContext http, Store db)
        {
            string email = Bearer(http, db)?.Account.Email;
            return db.FeatureFlags.Concat(db.AccountFlags
                    .Where(f => f.Email == null || string.Equals(f.Email, email, StringComparison.OrdinalIgnoreCase))
                    .Select(f => new FeatureFlag(f.Name, true)))
                .ToList();
        }

        static object Marketing(Account me) => Store.MarketingNames.ToDictionary(n => n, n => me.Marketing.TryGetValue(n, out var o)
                ? (object)new { o.IsOptIn, LastUpdated = o.LastUpdated.ToString("o") }
                : new { IsOptIn = false, LastUpdated = (string)null })
            .Append(new("hasAnyInterests", me.Marketing.Any(m => m.Key.EndsWith("Interest") && m.Value.IsOptIn)))
            .Append(new("latestUpdate", me.Marketing.Count == 0 ? null : me.Marketing.Values.Max(o => o.LastUpdated).ToString("o")))
            .Append(new("language", me.Contact["language"]?.ToString()))
            .ToDictionary();

        /// <summary>A pin code in the shape the app takes: XXX-XXX-XXX.</summary>
        static string NewPinCode() => string.Join("-", Enumerable.Range(0, 3).Select(_ => Random.Shared.Next(1000).ToString("D3")));

        /// <summary>The mail with the confirmation link, kept in SentMails and written to the console.</summary>
        static void MailConfirmation(HttpContext http, Store db, Account me)
        {
            string link = $"{http.Request.Scheme}://{http.Request.Host}/identity/emailchange/confirm?userId={me.Id}&token={me.EmailConfirmationToken}";
            lock (db.SentMails)
            {
                db.SentMails.Add((me.UnconfirmedEmail, link));
            }
            Console.WriteLine($"mail to {me.UnconfirmedEmail}: confirm the new address at {link}");
        }
    }
}
