// Stand-in for the OneApp cloud, continued: its music side as the app's Repository calls it. TIDAL: the
// account's TIDAL credentials (settings key TidalCredentials) and the access token the cloud gets for them
// from TIDAL's auth (ONEAPP_TIDAL_AUTH_URL, refresh_token grant). Deezer: the account's Deezer credentials
// (settings key DeezerCredentials) and the access token for a user name and password from Deezer
// (ONEAPP_DEEZER_API_URL, /auth/token). The account's DLNA servers and their pins. The radio's browse by
// genre, location and language, the country's stations and activation. Kept in memory per account.
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace OneAppCloud
{
    public record DlnaServerBody(string Udn, string ServerName, string FriendlyName, string BaseUrl, string ContentUrl,
        string ManufacturerName, string ModelName, string ImageUrl, bool SearchSupported);
    public record DlnaPinBody(string Name, string Url, string ImageUrl);

    /// <summary>An account's music data: credentials kept for TIDAL and Deezer, DLNA servers with their pins, radio activation.</summary>
    public class MusicAccount
    {
        public JsonObject TidalCredentials { get; set; }
        public JsonObject DeezerCredentials { get; set; }
        public List<JsonObject> DlnaServers { get; } = new();
        public Dictionary<string, List<JsonObject>> DlnaPins { get; } = new();
        public bool NetRadioActivated { get; set; }
    }

    public record RadioGroup(string Id, string Name, string ParentId);

    public static partial class CloudApp
    {
        static readonly ConditionalWeakTable<Account, MusicAccount> MusicAccounts = new();
        static readonly HttpClient MusicHttp = new() { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>Radio genres (a tree) and the stations in each.</summary>
        public static readonly List<RadioGroup> RadioGenres = [new("g-jazz", "Jazz", null), new("g-smooth-jazz", "Smooth Jazz", "g-jazz"), new("g-classical", "Classical", null)];
        static readonly Dictionary<string, string[]> RadioGenreStations = new() { ["g-jazz"] = ["s-1", "s-2"], ["g-smooth-jazz"] = ["s-2"], ["g-classical"] = ["s-3"] };

        /// <summary>Radio locations: regions holding countries (a country's id is its code, as the stations' Country).</summary>
        public static readonly List<RadioGroup> RadioLocations = [new("l-europe", "Europe", null), new("dk", "Denmark", "l-europe"), new("de", "Germany", "l-europe"), new("l-north-america", "North America", null), new("us", "United States", "l-north-america")];

        /// <summary>Whether a station is in the genre, location and language asked for (a null one asks nothing).</summary>
        public static bool RadioMatches(RadioStation s, string genreId, string locationId, string languageIso) =>
            (genreId == null || RadioGenres.Where(g => g.Id == genreId || g.ParentId == genreId).Any(g => RadioGenreStations[g.Id].Contains(s.Id)))
            && (locationId == null || s.Country == locationId || RadioLocations.Any(l => l.Id == s.Country && l.ParentId == locationId))
            && (languageIso == null || s.Language == languageIso);

        static MusicAccount Music(Account me) => MusicAccounts.GetValue(me, _ => new MusicAccount());

        static void MapMusic(WebApplication app, RouteGroupBuilder user)
        {
            // The music services' credentials under their own settings keys (literal paths, so they win over any user/account/settings/{key}).
            foreach (var key in new[] { "TidalCredentials", "DeezerCredentials" })
            {
                Func<MusicAccount, JsonObject> get = key == "TidalCredentials" ? m => m.TidalCredentials : m => m.DeezerCredentials;
                Action<MusicAccount, JsonObject> set = key == "TidalCredentials" ? (m, v) => m.TidalCredentials = v : (m, v) => m.DeezerCredentials = v;
                user.MapGet("user/account/settings/" + key, (HttpContext http) => Locked(http, me =>
                    get(Music(me)) is { } value ? Json(value) : Error(StatusCodes.Status404NotFound, "Error_SettingNotFound")));
                foreach (var method in new[] { "POST", "PUT" })
                {
                    user.MapMethods("user/account/settings/" + key, [method], (HttpContext http, JsonObject value) => Locked(http, me =>
                    {
                        set(Music(me), value);
                        return Json(new { Result = true });
                    }));
                }
                user.MapDelete("user/account/settings/" + key, (HttpContext http) => Locked(http, me =>
                {
                    var had = get(Music(me)) != null;
                    set(Music(me), null);
                    return Json(new { Result = had });
                }));
            }

            user.MapPost("authentication/accesstoken/tidal", async (HttpContext http) =>
            {
                var me = (Account)http.Items[nameof(Account)];
                string refreshToken;
                lock (me)
                {
                    refreshToken = Setting(Music(me).TidalCredentials, "refreshToken");
                }
                // Errors as TidalAccessTokenErrorsEnumDto: 1 communication, 2 authentication, 3 no credentials, 4 not configured.
                if (string.IsNullOrEmpty(refreshToken)) return Json(new { Error = 3 });
                var authUrl = Environment.GetEnvironmentVariable("ONEAPP_TIDAL_AUTH_URL");
                if (string.IsNullOrEmpty(authUrl)) return Json(new { Error = 4 });
                HttpResponseMessage response;
                try
                {
                    response = await MusicHttp.PostAsync(authUrl.TrimEnd('/') + "/oauth2/token", new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        ["grant_type"] = "refresh_token", ["refresh_token"] = refreshToken, ["client_id"] = "oneapp-cloud",
                    }));
                }
                catch (HttpRequestException)
                {
                    return Json(new { Error = 1 });
                }
                if (!response.IsSuccessStatusCode) return Json(new { Error = (int)response.StatusCode is 400 or 401 ? 2 : 1 });
                var token = JsonNode.Parse(await response.Content.ReadAsStringAsync());
                return Json(new
                {
                    AccessToken = token["access_token"]?.ToString(),
                    CountryCode = token["user"]?["countryCode"]?.ToString(),
                    UserId = token["user"]?["userId"]?.ToString(),
                    Expiration = DateTime.UtcNow.AddSeconds(token["expires_in"]?.GetValue<int>() ?? 0),
                });
            });

            user.MapPost("user/account/deezer/accesstoken", async (HttpContext http, JsonObject body) =>
            {
                var apiUrl = Environment.GetEnvironmentVariable("ONEAPP_DEEZER_API_URL");
                if (string.IsNullOrEmpty(apiUrl)) return Error(StatusCodes.Status503ServiceUnavailable, "Error_DeezerNotConfigured");
                HttpResponseMessage response;
                try
                {
                    response = await MusicHttp.PostAsync(apiUrl.TrimEnd('/') + "/auth/token", new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        ["username"] = Setting(body, "username"), ["password"] = Setting(body, "password"),
                    }));
                }
                catch (HttpRequestException)
                {
                    return Error(StatusCodes.Status502BadGateway, "Error_DeezerUnreachable");
                }
                if (!response.IsSuccessStatusCode) return Error(StatusCodes.Status400BadRequest, "Error_DeezerAuthenticationFailed");
                var token = JsonNode.Parse(await response.Content.ReadAsStringAsync());
                return Json(new { AccessToken = token["access_token"]?.ToString() });
            });

            user.MapGet("dlnas", (HttpContext http) => Locked(http, me => Json(Music(me).DlnaServers)));
            user.MapPost("dlnas", (HttpContext http, DlnaServerBody body) => Locked(http, me =>
            {
                if (string.IsNullOrEmpty(body.Udn)) return Error(StatusCodes.Status400BadRequest, "Error_UdnRequired");
                if (Music(me).DlnaServers.Any(s => s["udn"]?.ToString() == body.Udn)) return Error(StatusCodes.Status409Conflict, "Error_DlnaServerExists");
                var server = JsonSerializer.SerializeToNode(body, WebJson)!.AsObject();
                server["id"] = Guid.NewGuid().ToString("N");
                Music(me).DlnaServers.Add(server);
                return Json(server);
            }));
            user.MapPut("dlnas/{id}", (HttpContext http, string id, DlnaServerBody body) => Locked(http, me => WithDlna(me, id, server =>
            {
                var changed = JsonSerializer.SerializeToNode(body, WebJson)!.AsObject();
                changed["id"] = id;
                Music(me).DlnaServers[Music(me).DlnaServers.IndexOf(server)] = changed;
                return Json(changed);
            })));
            user.MapDelete("dlnas/{id}", (HttpContext http, string id) => Locked(http, me => WithDlna(me, id, server =>
            {
                Music(me).DlnaServers.Remove(server);
                Music(me).DlnaPins.Remove(id);
                return Json(new { Result = true });
            })));
            user.MapGet("dlnas/{id}/pins", (HttpContext http, string id) => Locked(http, me => WithDlna(me, id, _ => Json(Pins(me, id)))));
            user.MapPost("dlnas/{id}/pins", (HttpContext http, string id, DlnaPinBody body) => Locked(http, me => WithDlna(me, id, _ =>
            {
                var pin = new JsonObject { ["id"] = Guid.NewGuid().ToString("N"), ["name"] = body.Name, ["url"] = body.Url, ["imageUrl"] = body.ImageUrl };
                Pins(me, id).Add(pin);
                return Json(pin);
            })));
            user.MapPut("dlnas/{id}/pins/{pinId}", (HttpContext http, string id, string pinId, DlnaPinBody body) => Locked(http, me => WithDlna(me, id, _ =>
            {
                if (Pins(me, id).FirstOrDefault(p => p["id"]?.ToString() == pinId) is not { } pin) return Error(StatusCodes.Status404NotFound, "Error_PinNotFound");
                pin["name"] = body.Name;
                pin["url"] = body.Url;
                pin["imageUrl"] = body.ImageUrl;
                return Json(pin);
            })));
            user.MapDelete("dlnas/{id}/pins/{pinId}", (HttpContext http, string id, string pinId) => Locked(http, me => WithDlna(me, id, _ =>
                Json(new { Result = Pins(me, id).RemoveAll(p => p["id"]?.ToString() == pinId) > 0 }))));

            user.MapGet("netradio/browse/genre", (string parentId) => Json(RadioGenres.Where(g => g.ParentId == NullIfEmpty(parentId)).Select(g => new { g.Id, g.Name })));
            user.MapGet("netradio/browse/location", (string parentId) => Json(RadioLocations.Where(l => l.ParentId == NullIfEmpty(parentId)).Select(l => new { l.Id, l.Name })));
            user.MapGet("netradio/browse/language", (Store db) => Json(db.RadioStations.Select(s => s.Language).Distinct().Order()
                .Select(l => new { Id = l, Name = CultureInfo.GetCultureInfo(l).EnglishName })));
            user.MapGet("netradio/country", (HttpContext http, Store db) => Locked(http, me =>
                Json(db.RadioStations.Where(s => string.Equals(s.Country, me.Contact["countryCode"]?.ToString(), StringComparison.OrdinalIgnoreCase)).OrderByDescending(s => s.Popularity).Select(s => Radio(me, s)))));
            user.MapPost("netradio/activate", (HttpContext http) => Locked(http, me =>
            {
                Music(me).NetRadioActivated = true;
                return Json(new { });
            }));
        }

        static string NullIfEmpty(string value) => string.IsNullOrEmpty(value) ? null : value;

        /// <summary>A setting's value by name, any case (the app sends its DTOs' property names).</summary>
        static string Setting(JsonObject setting, string name) =>
            setting?.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();

        static List<JsonObject> Pins(Account me, string id) =>
            Music(me).DlnaPins.TryGetValue(id, out var pins) ? pins : Music(me).DlnaPins[id] = new();

        static IResult WithDlna(Account me, string id, Func<JsonObject, IResult> handler) =>
            Music(me).DlnaServers.FirstOrDefault(s => s["id"]?.ToString() == id) is { } server ? handler(server) : Error(StatusCodes.Status404NotFound, "Error_DlnaServerNotFound");
    }
}
