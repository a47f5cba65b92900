// Stand-in for the Deezer music service's web API as the app calls it: search (album, track, artist, playlist,
// radio), chart/0/*, editorial/{id}/selection|releases|charts, artist/{id} and its top, albums, related and
// radio, track/{id}, album/{id}/tracks, playlist/{id}/tracks, user/me with its collections, history, charts and
// recommendations, adding and removing favourites, and batch (several of these in one call). Lists page with
// index and limit and name the next page; errors are answered as {"error": {type, message, code}}. The
// cloud gets a user's token from /auth/token with the user name and password.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace DeezerApi
{
    public static class DeezerApp
    {
        /// <summary>Builds the server; url is used unless --urls is given; --premium true puts the test user on a paid tier.</summary>
        public static WebApplication Build(string[] args, string url, DeezerCatalogue catalogue = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(url);
            }
            catalogue ??= new DeezerCatalogue { Premium = builder.Configuration["premium"] == "true" };
            builder.Services.AddSingleton(catalogue);
            var app = builder.Build();

            app.MapPost("/auth/token", async (HttpContext http, DeezerCatalogue db) =>
            {
                var form = await http.Request.ReadFormAsync();
                if (form["username"] != DeezerCatalogue.TestUsername || form["password"] != DeezerCatalogue.TestPassword)
                    return Results.Json(Error("OAuthException", "Wrong user name or password", 300), statusCode: 400);
                lock (db) return Results.Json(new { access_token = db.NewToken(), expires = 3600 });
            });

            app.MapPost("/batch", (HttpContext http, DeezerCatalogue db, string methods) =>
            {
                var calls = JsonNode.Parse(methods ?? "[]")!.AsArray();
                var token = http.Request.Query["access_token"].ToString();
                var results = new JsonArray();
                lock (db)
                {
                    foreach (var call in calls)
                    {
                        var query = (call!["params"] as JsonObject ?? new JsonObject())
                            .ToDictionary(p => p.Key, p => Uri.UnescapeDataString(p.Value?.ToString() ?? ""));
                        query["access_token"] = token;
                        results.Add(Answer(db, http, call["method"]?.ToString() ?? "GET", call["url"]?.ToString() ?? "", query));
                    }
                }
                return Results.Content(new JsonObject { ["batch_result"] = results }.ToJsonString(), "application/json");
            });

            app.MapMethods("/{**path}", ["GET", "POST", "DELETE"], (HttpContext http, DeezerCatalogue db, string path) =>
            {
                var query = http.Request.Query.ToDictionary(q => q.Key, q => q.Value.ToString());
                lock (db) return Results.Content(Answer(db, http, http.Request.Method, path, query).ToJsonString(), "application/json");
            });
            return app;
        }

        /// <summary>The answer to one call (also one method of a batch).</summary>
        static JsonNode Answer(DeezerCatalogue db, HttpContext http, string method, string path, Dictionary<string, string> query)
        {
            var p = path.Trim('/').Split('/');
            string Q(string name) => query.GetValueOrDefault(name);
            string baseUrl = $"{http.Request.Scheme}://{http.Request.Host}";
            JsonObject List(IEnumerable<JsonNode> all) => Page(all, query, $"{baseUrl}/{path.Trim('/')}");
            bool Matches(string text) => !string.IsNullOrWhiteSpace(Q("q")) && text.Contains(Q("q").Trim(), StringComparison.OrdinalIgnoreCase);

            if (p[0] == "user" && p.Length > 1 && p[1] == "me")
            {
                if (!db.Valid(Q("access_token")))
                    return Error(string.IsNullOrEmpty(Q("access_token")) ? "OAuthException" : "OAuthException", "Invalid OAuth access token.", 300);
                if (p.Length == 2)
                    return new JsonObject { ["id"] = DeezerCatalogue.TestUserId, ["name"] = "test", ["email"] = DeezerCatalogue.TestUsername, ["status"] = db.Premium ? 1 : 0 };
                var kind = p[2];
                if (p.Length == 3 && db.Favorites.TryGetValue(kind, out var favorites))
                {
                    if (method is "POST" or "DELETE")
                    {
                        var idName = kind.TrimEnd('s') + "_id";
                        if (!long.TryParse(Q(idName), out var id) || Item(db, baseUrl, kind, id) is null)
                            return Error("DataException", "no data", 800);
                        if (method == "POST") favorites.TryAdd(id, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                        else if (!favorites.Remove(id)) return Error("DataException", "no data", 800);
                        return JsonValue.Create(true);
                    }
                    return List(favorites.OrderByDescending(f => f.Value).Select(f => WithTime(Item(db, baseUrl, kind, f.Key), f.Value)));
                }
                if (kind == "history") return List(db.History.Select(t => Item(db, baseUrl, "tracks", t)));
                // Charts and recommendations for the user: the catalogue's items the user has not favoured first.
                if (p.Length == 4 && kind is "charts" or "recommendations" && db.Favorites.TryGetValue(p[3], out var own))
                    return List(AllIds(db, p[3]).OrderBy(id => own.ContainsKey(id) ? 1 : 0).Select(id => Item(db, baseUrl, p[3], id)));
                return Error("DataException", "no data", 800);
            }

            switch (p)
            {
                case ["search", var kind]:
                    var kinds = kind + "s";
                    if (!db.Favorites.ContainsKey(kinds)) return Error("DataException", "no data", 800);
                    return List(AllIds(db, kinds).Select(id => Item(db, baseUrl, kinds, id))
                        .Where(i => Matches(i["title"]?.ToString() ?? i["name"]?.ToString() ?? "") || Matches(i["artist"]?["name"]?.ToString() ?? "")));
                case ["chart", "0", var kind] when db.Favorites.ContainsKey(kind):
                    return List(AllIds(db, kind).Select(id => Item(db, baseUrl, kind, id)));
                case ["editorial", "0", "selection"]:
                    return List(db.Albums.Take(2).Select(a => Item(db, baseUrl, "albums", a.Id)));
                case ["editorial", "0", "releases"]:
                    return List(db.Albums.OrderByDescending(a => a.ReleaseDate).Select(a => Item(db, baseUrl, "albums", a.Id)));
                case ["editorial", "0", "charts"]:
                    return new JsonObject
                    {
                        ["tracks"] = List(AllIds(db, "tracks").Select(id => Item(db, baseUrl, "tracks", id))),
                        ["albums"] = List(AllIds(db, "albums").Select(id => Item(db, baseUrl, "albums", id))),
                        ["artists"] = List(AllIds(db, "artists").Select(id => Item(db, baseUrl, "artists", id))),
                        ["playlists"] = List(AllIds(db, "playlists").Select(id => Item(db, baseUrl, "playlists", id))),
                    };
                case ["artist", var a, ..] when long.TryParse(a, out var artistId) && db.Artist(artistId) is { } artist:
                    return p.Length == 2 ? Item(db, baseUrl, "artists", artistId) : p[2] switch
                    {
                        "top" => List(db.Tracks.Where(t => t.ArtistId == artistId).Select(t => Item(db, baseUrl, "tracks", t.Id))),
                        "albums" => List(db.Albums.Where(al => al.ArtistId == artistId).Select(al => Item(db, baseUrl, "albums", al.Id))),
                        "related" => List(db.Artists.Where(r => r.Id != artistId).Select(r => Item(db, baseUrl, "artists", r.Id))),
                        "radio" => List(db.Tracks.OrderBy(t => t.ArtistId == artistId ? 0 : 1).Select(t => Item(db, baseUrl, "tracks", t.Id))),
                        _ => Error("DataException", "no data", 800),
                    };
                case ["track", var t] when long.TryParse(t, out var trackId) && db.Track(trackId) is not null:
                    return Item(db, baseUrl, "tracks", trackId);
                case ["album", var al, ..] when long.TryParse(al, out var albumId) && db.Album(albumId) is { } album:
                    return p.Length == 2 ? Item(db, baseUrl, "albums", albumId) : List(album.TrackIds.Select(id => Item(db, baseUrl, "tracks", id)));
                case ["playlist", var pl, ..] when long.TryParse(pl, out var playlistId) && db.Playlist(playlistId) is { } playlist:
                    return p.Length == 2 ? Item(db, baseUrl, "playlists", playlistId) : List(playlist.TrackIds.Select(id => Item(db, baseUrl, "tracks", id)));
                case ["radio", var r, "tracks"] when long.TryParse(r, out var radioId) && db.Radios.FirstOrDefault(x => x.Id == radioId) is { } radio:
                    return List(radio.TrackIds.Select(id => Item(db, baseUrl, "tracks", id)));
                default:
                    return Error("DataException", "no data", 800);
            }
        }

        static IEnumerable<long> AllIds(DeezerCatalogue db, string kind) => kind switch
        {
            "tracks" => db.Tracks.Select(t => t.Id),
            "albums" => db.Albums.Select(a => a.Id),
            "artists" => db.Artists.Select(a => a.Id),
            "playlists" => db.Playlists.Select(p => p.Id),
            "radios" => db.Radios.Select(r => r.Id),
            _ => [],
        };

        static JsonObject Item(DeezerCatalogue db, string baseUrl, string kind, long id)
        {
            switch (kind)
            {
                case "artists" when db.Artist(id) is { } a:
                    return new JsonObject
                    {
                        ["id"] = a.Id, ["name"] = a.Name, ["nb_fan"] = a.Fans, ["nb_album"] = db.Albums.Count(al => al.ArtistId == a.Id), ["radio"] = true,
                        ["tracklist"] = $"{baseUrl}/artist/{a.Id}/top", ["type"] = "artist",
                    };
                case "albums" when db.Album(id) is { } al:
                    return new JsonObject
                    {
                        ["id"] = al.Id, ["title"] = al.Title, ["release_date"] = al.ReleaseDate, ["available"] = true, ["type"] = "album",
                        ["artist"] = Item(db, baseUrl, "artists", al.ArtistId), ["tracklist"] = $"{baseUrl}/album/{al.Id}/tracks",
                    };
                case "tracks" when db.Track(id) is { } t:
                    return new JsonObject
                    {
                        ["id"] = t.Id, ["title"] = t.Title, ["duration"] = t.Duration, ["readable"] = true, ["explicit_lyrics"] = false, ["type"] = "track",
                        ["link"] = $"{baseUrl}/track/{t.Id}", ["artist"] = Item(db, baseUrl, "artists", t.ArtistId),
                        ["album"] = new JsonObject { ["id"] = t.AlbumId, ["title"] = db.Album(t.AlbumId).Title, ["tracklist"] = $"{baseUrl}/album/{t.AlbumId}/tracks" },
                    };
                case "playlists" when db.Playlist(id) is { } pl:
                    return new JsonObject
                    {
                        ["id"] = pl.Id, ["title"] = pl.Title, ["nb_tracks"] = pl.TrackIds.Length, ["duration"] = pl.TrackIds.Sum(t => db.Track(t).Duration),
                        ["is_loved_track"] = false, ["tracklist"] = $"{baseUrl}/playlist/{pl.Id}/tracks", ["type"] = "playlist",
                        ["user"] = new JsonObject { ["id"] = 1, ["name"] = "Deezer stand-in" }, ["creator"] = new JsonObject { ["id"] = 1, ["name"] = "Deezer stand-in" },
                    };
                case "radios" when db.Radios.FirstOrDefault(r => r.Id == id) is { } r:
                    return new JsonObject { ["id"] = r.Id, ["title"] = r.Title, ["tracklist"] = $"{baseUrl}/radio/{r.Id}/tracks", ["type"] = "radio" };
                default:
                    return null;
            }
        }

        static JsonNode WithTime(JsonObject item, long added)
        {
            item["time_add"] = added;
            return item;
        }

        static JsonObject Page(IEnumerable<JsonNode> all, Dictionary<string, string> query, string url)
        {
            var list = all.Where(i => i != null).ToList();
            int index = int.TryParse(query.GetValueOrDefault("index"), out var i) ? Math.Max(i, 0) : 0;
            int limit = int.TryParse(query.GetValueOrDefault("limit"), out var l) && l > 0 ? l : 25;
            var page = new JsonObject { ["data"] = new JsonArray(list.Skip(index).Take(limit).ToArray()), ["total"] = list.Count };
            if (index + limit < list.Count)
            {
                page["next"] = $"{url}?index={index + limit}&limit={limit}";
            }
            return page;
        }

        static JsonObject Error(string type, string message, int code) =>
            new() { ["error"] = new JsonObject { ["type"] = type, ["message"] = message, ["code"] = code } };
    }
}
