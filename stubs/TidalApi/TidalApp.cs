// Stand-in for the TIDAL music service: the login page (a plain sign-in stand-in that redirects back with
// a code), auth (/v1/oauth2/token with authorization_code + PKCE S256 verifier, or refresh_token;
// /v1/user) and the API v1 calls the app makes (subscription, search top-hits, mixes, editorial pages,
// album/artist/track/playlist details, favourites, the user's playlists, playback info) and the vendor's file of
// promoted playlists (/resource-files/tidal_playlists_promotion.json), answered from
// Catalogue with TIDAL's paging (limit, offset, totalNumberOfItems, items). Playback needs a subscription.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Net;

namespace TidalApi
{
    public static class TidalApp
    {
        static readonly JsonSerializerOptions WebJson = new(JsonSerializerDefaults.Web);

        /// <summary>Builds the server; url is used unless --urls is given; --subscription TYPE gives the test user a subscription.</summary>
        public static WebApplication Build(string[] args, string url, Catalogue catalogue = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(url);
            }
            catalogue ??= new Catalogue();
            catalogue.Subscription ??= builder.Configuration["subscription"];
            builder.Services.AddSingleton(catalogue);
            var app = builder.Build();

            app.MapGet("/authorize", (HttpContext http) => LoginPage(http.Request.Query, null));
            app.MapPost("/authorize", async (HttpContext http, Catalogue db) =>
            {
                var form = await http.Request.ReadFormAsync();
                if (form["username"] != Catalogue.TestUsername || form["password"] != Catalogue.TestPassword)
                {
                    return LoginPage(form, "Wrong e-mail or password.");
                }
                if (form["response_type"] != "code" || form["code_challenge_method"] != "S256" || string.IsNullOrEmpty(form["redirect_uri"]))
                {
                    return Results.BadRequest("response_type=code, code_challenge_method=S256 and redirect_uri are required");
                }
                string code;
                lock (db)
                {
                    code = db.NewCode(form["client_id"], form["redirect_uri"], form["code_challenge"]);
                }
                return Results.Redirect($"{form["redirect_uri"]}?code={code}");
            });

            app.MapPost("/v1/oauth2/token", async (HttpContext http, Catalogue db) =>
            {
                var form = await http.Request.ReadFormAsync();
                lock (db)
                {
                    Token token;
                    if (form["grant_type"] == "authorization_code")
                    {
                        if (!db.Codes.Remove(form["code"].ToString(), out var code) || code.Expires < DateTime.UtcNow)
                            return TokenError("invalid_grant", "unknown or expired code");
                        if (code.ClientId != form["client_id"] || code.RedirectUri != form["redirect_uri"])
                            return TokenError("invalid_grant", "client_id or redirect_uri differs from the sign-in's");
                        if (Catalogue.Challenge(form["code_verifier"]) != code.Challenge)
                            return TokenError("invalid_grant", "code_verifier does not match the code_challenge");
                        token = db.NewToken();
                    }
                    else if (form["grant_type"] == "refresh_token")
                    {
                        if (!db.Tokens.Any(t => t.RefreshToken == form["refresh_token"]))
                            return TokenError("invalid_grant", "unknown refresh token");
                        token = db.NewToken(form["refresh_token"]);
                    }
                    else
                    {
                        return TokenError("unsupported_grant_type", "authorization_code or refresh_token");
                    }
                    return Json(new Dictionary<string, object>
                    {
                        ["access_token"] = token.AccessToken,
                        ["refresh_token"] = token.RefreshToken,
                        ["token_type"] = "Bearer",
                        ["expires_in"] = (int)(token.Expires - DateTime.UtcNow).TotalSeconds,
                        ["user"] = User(),
                    });
                }
            });

            app.MapGet("/v1/user", (Catalogue db, string access_token) =>
            {
                lock (db)
                {
                    return Valid(db, access_token) ? Json(User()) : Results.Unauthorized();
                }
            });

            // The vendor's file of promoted playlists (its app content), naming the catalogue's editorial playlists.
            app.MapGet("/resource-files/tidal_playlists_promotion.json", (Catalogue db) => Json(db.Playlists.Where(p => p.Type == "EDITORIAL")
                .ToDictionary(p => p.Title, p => new { uuid = p.Uuid, releaseDateTimeUtc = p.Created })));

            // The stream a playback manifest names: one second of silence as a WAV file.
            app.MapGet("/streams/{id:int}.wav", (Catalogue db, int id) => db.Track(id) is null ? NotFound() : Results.File(Silence(), "audio/wav"));

            var api = app.MapGroup("/v1").AddEndpointFilter(async (context, next) =>
            {
                var db = context.HttpContext.RequestServices.GetRequiredService<Catalogue>();
                var header = context.HttpContext.Request.Headers.Authorization.ToString();
                lock (db)
                {
                    if (!header.StartsWith("Bearer ") || !Valid(db, header.Substring("Bearer ".Length)))
                        return Results.Unauthorized();
                }
                return await next(context);
            });
            MapCatalogue(api);
            MapUser(api);
            return app;
        }

        static void MapCatalogue(RouteGroupBuilder api)
        {
            api.MapGet("search/top-hits", (HttpContext http, Catalogue db, string query) =>
            {
                var words = (query ?? "").Replace('+', ' ').Trim();
                bool Hit(string text) => words.Length > 0 && text.Contains(words, StringComparison.OrdinalIgnoreCase);
                var artists = db.Artists.Where(a => Hit(a.Name)).Select(a => ArtistJson(a)).ToList();
                var albums = db.Albums.Where(a => Hit(a.Title) || Hit(db.Artist(a.ArtistId).Name)).Select(a => AlbumJson(db, a)).ToList();
                var tracks = db.Tracks.Where(t => Hit(t.Title) || Hit(db.Artist(t.ArtistId).Name)).Select(t => TrackJson(db, t)).ToList();
                var playlists = db.Playlists.Where(p => p.Type != "USER" && Hit(p.Title)).Select(p => PlaylistJson(db, p)).ToList();
                var topHits = new List<object>();
                foreach (var (type, list) in new[] { ("ARTISTS", artists), ("ALBUMS", albums), ("TRACKS", tracks), ("PLAYLISTS", playlists) })
                    topHits.AddRange(list.Take(2).Select(v => new { type, value = v }));
                return Json(new
                {
                    artists = Page(http, artists), albums = Page(http, albums), tracks = Page(http, tracks), playlists = Page(http, playlists), topHits,
                });
            });

            api.MapGet("mixes/daily/track", (Catalogue db) => Json(db.Mixes.Select(m => MixJson(db, m))));
            api.MapGet("mixes/{id}/items", (HttpContext http, Catalogue db, string id) =>
                db.Mixes.FirstOrDefault(m => m.Id == id) is { } mix
                    ? Json(Page(http, mix.TrackIds.Select(t => (object)new { item = TrackJson(db, db.Track(t)), type = "track" })))
                    : NotFound());

            foreach (var page in new[] { "featured", "moods", "genres", "rising" })
            {
                api.MapGet(page, (Catalogue db) => Json(db.Editorial[page].Select(c => new
                {
                    name = c.Name, path = c.Path, hasPlaylists = true, hasArtists = true, hasAlbums = true, hasTracks = true,
                })));
                api.MapGet(page + "/{path}/{kind}", (HttpContext http, Catalogue db, string path, string kind) =>
                {
                    if (!db.Editorial[page].Any(c => c.Path == path)) return NotFound();
                    return kind switch
                    {
                        "artists" => Json(Page(http, db.Artists.Select(a => ArtistJson(a)))),
                        "albums" => Json(Page(http, db.Albums.Select(a => AlbumJson(db, a)))),
                        "tracks" => Json(Page(http, db.Tracks.Select(t => TrackJson(db, t)))),
                        "playlists" => Json(Page(http, db.Playlists.Where(p => p.Type == "EDITORIAL").Select(p => PlaylistJson(db, p)))),
                        _ => NotFound(),
                    };
                });
            }

            api.MapGet("albums/{id:int}", (Catalogue db, int id) => db.Album(id) is { } album ? Json(AlbumJson(db, album)) : NotFound());
            api.MapGet("albums/{id:int}/items", (HttpContext http, Catalogue db, int id) => db.Album(id) is { } album
                ? Json(Page(http, album.TrackIds.Select(t => TrackItem(db, db.Track(t))))) : NotFound());
            api.MapGet("albums/{id:int}/similar", (HttpContext http, Catalogue db, int id) => db.Album(id) is { } album
                ? Json(Page(http, db.Albums.Where(a => a.Id != id).Select(a => AlbumJson(db, a)))) : NotFound());

            api.MapGet("artists/{id:int}", (Catalogue db, int id) => db.Artist(id) is { } artist ? Json(ArtistJson(artist)) : NotFound());
            api.MapGet("artists/{id:int}/bio", (Catalogue db, int id) => db.Artist(id) is { } artist
                ? Json(new { source = "OneApp stand-in", summary = artist.Bio, text = artist.Bio }) : NotFound());
            api.MapGet("artists/{id:int}/albums", (HttpContext http, Catalogue db, int id, string filter) => db.Artist(id) is null ? NotFound()
                // The catalogue holds full albums only: no EPs, singles or compilations.
                : Json(Page(http, db.Albums.Where(a => a.ArtistId == id && string.IsNullOrEmpty(filter)).Select(a => AlbumJson(db, a)))));
            api.MapGet("artists/{id:int}/toptracks", (HttpContext http, Catalogue db, int id) => db.Artist(id) is null ? NotFound()
                : Json(Page(http, db.Tracks.Where(t => t.ArtistId == id).Select(t => TrackJson(db, t)))));
            api.MapGet("artists/{id:int}/related", (HttpContext http, Catalogue db, int id) => db.Artist(id) is null ? NotFound()
                : Json(Page(http, db.Artists.Where(a => a.Id != id).Select(a => ArtistJson(a)))));
            api.MapGet("artists/{id:int}/radio", (HttpContext http, Catalogue db, int id) => db.Artist(id) is null ? NotFound()
                : Json(Page(http, db.Tracks.OrderBy(t => t.ArtistId == id ? 0 : 1).Select(t => TrackJson(db, t)))));

            api.MapGet("tracks/{id:int}", (Catalogue db, int id) => db.Track(id) is { } track ? Json(TrackJson(db, track)) : NotFound());
            api.MapGet("tracks/{id:int}/radio", (HttpContext http, Catalogue db, int id) => db.Track(id) is { } track
                ? Json(Page(http, db.Tracks.OrderBy(t => t.ArtistId == track.ArtistId ? 0 : 1).Select(t => TrackJson(db, t)))) : NotFound());
            api.MapGet("tracks/{id:int}/recommendations", (HttpContext http, Catalogue db, int id) => db.Track(id) is { } track
                ? Json(Page(http, db.Tracks.Where(t => t.Id != id && t.ArtistId != track.ArtistId).Select(t => TrackJson(db, t)))) : NotFound());
            api.MapGet("tracks/{id:int}/playbackinfopostpaywall", (Catalogue db, HttpContext http, int id) =>
            {
                if (db.Track(id) is null) return NotFound();
                if (db.Subscription is null) return Json(new { status = 403, subStatus = 4005, userMessage = "No active subscription" }, 403);
                var manifest = JsonSerializer.Serialize(new
                {
                    mimeType = "audio/wav", codecs = "pcm", encryptionType = "NONE",
                    urls = new[] { $"{http.Request.Scheme}://{http.Request.Host}/streams/{id}.wav" },
                });
                return Json(new
                {
                    trackId = id, assetPresentation = "FULL", audioMode = "STEREO", audioQuality = "LOSSLESS",
                    manifestMimeType = "application/vnd.tidal.bts", manifestHash = "", manifest = Convert.ToBase64String(Encoding.UTF8.GetBytes(manifest)),
                    trackReplayGain = -6.5, trackPeakAmplitude = 0.98, bitDepth = 16, sampleRate = 44100,
                });
            });

            api.MapGet("playlists/{id:guid}", (Catalogue db, Guid id) => db.Playlist(id) is { } playlist ? Json(PlaylistJson(db, playlist)) : NotFound());
            api.MapGet("playlists/{id:guid}/items", (HttpContext http, Catalogue db, Guid id) => db.Playlist(id) is { } playlist
                ? Json(Page(http, playlist.TrackIds.Select(t => TrackItem(db, db.Track(t))))) : NotFound());
        }

        static void MapUser(RouteGroupBuilder api)
        {
            var user = api.MapGroup("users/{userId:long}").AddEndpointFilter(async (context, next) =>
                context.HttpContext.Request.RouteValues["userId"]?.ToString() == Catalogue.TestUserId.ToString()
                    ? await next(context) : Results.StatusCode(StatusCodes.Status403Forbidden));

            user.MapGet("subscription", (Catalogue db) => Json(db.Subscription is null
                ? new { status = "Unknown", subscription = new { type = "NoActiveSubscription", offlineGracePeriod = 0 } }
                : new { status = "Active", subscription = new { type = db.Subscription, offlineGracePeriod = 30 } }));

            user.MapGet("favorites/ids", (Catalogue db) => Json(new Dictionary<string, List<string>>
            {
                ["TRACK"] = db.Favorites["tracks"].Keys.ToList(), ["ALBUM"] = db.Favorites["albums"].Keys.ToList(),
                ["ARTIST"] = db.Favorites["artists"].Keys.ToList(), ["PLAYLIST"] = db.Favorites["playlists"].Keys.ToList(),
            }));
            user.MapGet("favorites/{kind}", (HttpContext http, Catalogue db, string kind) =>
            {
                if (!db.Favorites.TryGetValue(kind, out var favorites)) return NotFound();
                var items = favorites.Select(f => (f.Value, Item: Favorite(db, kind, f.Key))).Where(f => f.Item != null)
                    .OrderBy(f => f.Item.TryGetPropertyValue("title", out var t) ? t?.ToString() : f.Item["name"]?.ToString())
                    .Select(f => (object)new { created = f.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff+0000"), item = f.Item });
                return Json(Page(http, items));
            });
            user.MapPost("favorites/{kind}", async (HttpContext http, Catalogue db, string kind) =>
            {
                var field = kind switch { "albums" => "albumIds", "artists" => "artistIds", "tracks" => "trackIds", "playlists" => "uuids", _ => null };
                if (field is null) return NotFound();
                var form = await http.Request.ReadFormAsync();
                var ids = form[field].SelectMany(v => v.Split(',')).ToList();
                lock (db)
                {
                    if (ids.Count == 0 || ids.Any(id => Favorite(db, kind, id) is null)) return NotFound();
                    foreach (var id in ids) db.Favorites[kind].TryAdd(id, DateTime.UtcNow);
                }
                return Results.Ok();
            });
            user.MapDelete("favorites/{kind}/{id}", (Catalogue db, string kind, string id) =>
            {
                lock (db)
                {
                    return db.Favorites.TryGetValue(kind, out var favorites) && favorites.Remove(id) ? Results.Ok() : NotFound();
                }
            });

            user.MapGet("playlists", (HttpContext http, Catalogue db) =>
                Json(Page(http, db.Playlists.Where(p => p.CreatorId == Catalogue.TestUserId).Select(p => PlaylistJson(db, p)))));
            user.MapGet("playlistsAndFavoritePlaylists", (HttpContext http, Catalogue db) =>
                Json(Page(http, db.Playlists.Where(p => p.CreatorId == Catalogue.TestUserId || db.Favorites["playlists"].ContainsKey(p.Uuid.ToString()))
                    .Select(p => (object)new { playlist = PlaylistJson(db, p) }))));
            user.MapPost("playlists", async (HttpContext http, Catalogue db) =>
            {
                var form = await http.Request.ReadFormAsync();
                if (string.IsNullOrWhiteSpace(form["title"])) return Results.BadRequest();
                var playlist = new Playlist
                {
                    Uuid = Guid.NewGuid(), Title = form["title"], Description = form["description"], Type = "USER",
                    CreatorId = Catalogue.TestUserId, Created = DateTime.UtcNow, LastUpdated = DateTime.UtcNow,
                };
                lock (db) db.Playlists.Add(playlist);
                return Json(PlaylistJson(db, playlist));
            });
        }

        static JsonObject Favorite(Catalogue db, string kind, string id) => kind switch
        {
            "albums" when int.TryParse(id, out var n) && db.Album(n) is { } a => AlbumJson(db, a),
            "artists" when int.TryParse(id, out var n) && db.Artist(n) is { } a => ArtistJson(a),
            "tracks" when int.TryParse(id, out var n) && db.Track(n) is { } t => TrackJson(db, t),
            "playlists" when Guid.TryParse(id, out var g) && db.Playlist(g) is { } p => PlaylistJson(db, p),
            _ => null,
        };

        static IResult LoginPage(IEnumerable<KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues>> query, string error)
        {
            var hidden = string.Concat(query.Where(q => q.Key is not ("username" or "password"))
                .Select(q => $"<input type=\"hidden\" name=\"{WebUtility.HtmlEncode(q.Key)}\" value=\"{WebUtility.HtmlEncode(q.Value.ToString())}\">"));
            var html = "<!DOCTYPE html><html><body><h1>Sign in</h1>" + (error is null ? "" : $"<p>{error}</p>") +
                       "<form method=\"post\" action=\"/authorize\">" + hidden +
                       "<input name=\"username\" placeholder=\"E-mail\"><input name=\"password\" type=\"password\" placeholder=\"Password\">" +
                       "<button type=\"submit\">Sign in</button></form></body></html>";
            return Results.Content(html, "text/html", statusCode: error is null ? 200 : 401);
        }

        static byte[] Silence()
        {
            const int rate = 8000;
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            w.Write("RIFF"u8); w.Write(36 + rate); w.Write("WAVEfmt "u8); w.Write(16); w.Write((short)1); w.Write((short)1);
            w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8); w.Write("data"u8); w.Write(rate);
            w.Write(Enumerable.Repeat((byte)128, rate).ToArray());
            return stream.ToArray();
        }

        static bool Valid(Catalogue db, string accessToken) => db.Tokens.Any(t => t.AccessToken == accessToken && t.Expires > DateTime.UtcNow);

        static object User() => new Dictionary<string, object>
        {
            ["userId"] = Catalogue.TestUserId, ["id"] = Catalogue.TestUserId, ["email"] = Catalogue.TestUsername, ["username"] = Catalogue.TestUsername,
            ["countryCode"] = Catalogue.CountryCode, ["firstName"] = "Test", ["lastName"] = "Listener", ["nickname"] = "test",
        };

        static object Page(HttpContext http, IEnumerable<object> all)
        {
            var list = all.ToList();
            int offset = int.TryParse(http.Request.Query["offset"], out var o) ? Math.Max(o, 0) : 0;
            int limit = int.TryParse(http.Request.Query["limit"], out var l) ? Math.Max(l, 0) : 10;
            return new { limit, offset, totalNumberOfItems = list.Count, items = list.Skip(offset).Take(limit) };
        }

        static JsonObject ArtistJson(Artist a) => new()
        {
            ["id"] = a.Id, ["name"] = a.Name, ["picture"] = ImageId(a.Id),
            ["artistRoles"] = new JsonArray(new JsonObject { ["categoryId"] = -1, ["category"] = "Artist" }),
        };

        static JsonObject AlbumJson(Catalogue db, Album a) => new()
        {
            ["id"] = a.Id, ["title"] = a.Title, ["duration"] = a.TrackIds.Sum(t => db.Track(t).Duration), ["allowStreaming"] = true,
            ["numberOfTracks"] = a.TrackIds.Length, ["numberOfVolumes"] = 1, ["numberOfVideos"] = 0, ["releaseDate"] = a.ReleaseDate,
            ["cover"] = ImageId(a.Id), ["type"] = "ALBUM", ["copyright"] = $"{a.ReleaseDate[..4]} {db.Artist(a.ArtistId).Name}", ["explicit"] = false,
            ["mediaMetadata"] = new JsonObject { ["tags"] = new JsonArray("LOSSLESS") },
            ["artists"] = new JsonArray(ArtistJson(db.Artist(a.ArtistId))),
        };

        static JsonObject TrackJson(Catalogue db, Track t)
        {
            var album = db.Album(t.AlbumId);
            return new()
            {
                ["id"] = t.Id, ["title"] = t.Title, ["duration"] = t.Duration, ["trackNumber"] = t.TrackNumber, ["volumeNumber"] = 1,
                ["artist"] = ArtistJson(db.Artist(t.ArtistId)), ["artists"] = new JsonArray(ArtistJson(db.Artist(t.ArtistId))),
                ["album"] = new JsonObject { ["id"] = album.Id, ["title"] = album.Title, ["cover"] = ImageId(album.Id) },
                ["allowStreaming"] = true, ["streamReady"] = true, ["explicit"] = false, ["audioQuality"] = "LOSSLESS", ["popularity"] = 50,
                ["isrc"] = $"XX-OAS-{t.Id:D5}", ["mediaMetadata"] = new JsonObject { ["tags"] = new JsonArray("LOSSLESS") },
                ["mixes"] = new JsonObject { ["TRACK_MIX"] = db.Mixes[0].Id },
            };
        }

        static object TrackItem(Catalogue db, Track t) => new { type = "track", cut = (string)null, item = TrackJson(db, t) };

        static JsonObject PlaylistJson(Catalogue db, Playlist p) => new()
        {
            ["uuid"] = p.Uuid, ["title"] = p.Title, ["description"] = p.Description, ["type"] = p.Type,
            ["creator"] = new JsonObject { ["id"] = p.CreatorId ?? 0, ["name"] = p.CreatorId is null ? "OneApp stand-in" : "test" },
            ["duration"] = p.TrackIds.Sum(t => db.Track(t).Duration), ["numberOfTracks"] = p.TrackIds.Count,
            ["created"] = p.Created, ["lastUpdated"] = p.LastUpdated, ["squareImage"] = p.Uuid.ToString(), ["url"] = $"/playlist/{p.Uuid}",
        };

        static object MixJson(Catalogue db, Mix m) => new
        {
            id = m.Id, title = m.Title, mixType = "DISCOVERY_MIX", mixNumber = 1,
            artists = m.TrackIds.Select(t => db.Track(t).ArtistId).Distinct().Select(a => ArtistJson(db.Artist(a))),
            images = new Dictionary<string, object> { ["S"] = new { url = "", width = 320, height = 320 }, ["M"] = new { url = "", width = 640, height = 640 }, ["L"] = new { url = "", width = 1500, height = 1500 } },
        };

        /// <summary>An image id in TIDAL's form (a GUID), made from a catalogue id.</summary>
        static string ImageId(int id) => new Guid(id, 0, 0, new byte[8]).ToString();

        static IResult Json(object value, int statusCode = StatusCodes.Status200OK) =>
            Results.Content(JsonSerializer.Serialize(value, WebJson), "application/json", statusCode: statusCode);

        static IResult NotFound() => Json(new { status = 404, subStatus = 2001, userMessage = "The resource could not be found" }, 404);

        static IResult TokenError(string error, string description) =>
            Json(new Dictionary<string, string> { ["error"] = error, ["error_description"] = description }, 400);
    }
}
