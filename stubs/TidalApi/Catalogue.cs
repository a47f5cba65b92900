// Stand-in for the TIDAL music service's data, kept in memory: a small catalogue (artists, albums with
// their tracks, playlists, a mix, editorial collections), one test user, the sign-in codes and tokens
// handed out, the user's favourites and own playlists, and whether the user has a subscription.
using System.Security.Cryptography;
using System.Text;

namespace TidalApi
{
    public record Artist(int Id, string Name, string Bio);
    public record Album(int Id, string Title, int ArtistId, string ReleaseDate, int[] TrackIds);
    public record Track(int Id, string Title, int ArtistId, int AlbumId, int TrackNumber, int Duration);
    public record Mix(string Id, string Title, int[] TrackIds);
    public record Collection(string Name, string Path);

    public class Playlist
    {
        public Guid Uuid { get; init; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Type { get; init; }
        public long? CreatorId { get; init; }
        public DateTime Created { get; init; }
        public DateTime LastUpdated { get; set; }
        public List<int> TrackIds { get; init; } = new();
    }

    /// <summary>A sign-in code handed to the login page's redirect, bound to the request that asked for it.</summary>
    public record Code(string Value, string ClientId, string RedirectUri, string Challenge, DateTime Expires);

    public record Token(string AccessToken, string RefreshToken, DateTime Expires);

    public class Catalogue
    {
        public const string TestUsername = "tidal.user@oneapp.test";
        public const string TestPassword = "Passw0rd!";
        public const long TestUserId = 190001;
        public const string CountryCode = "US";

        /// <summary>The test user's subscription type (e.g. PREMIUM); null: no active subscription.</summary>
        public string Subscription { get; set; }

        public List<Artist> Artists { get; } = new()
        {
            new(3001, "Nora Vale", "Nora Vale writes quiet songs about harbours and night trains."),
            new(3002, "The Lantern Keys", "A four-piece band that plays warm, keyboard-led pop."),
            new(3003, "Osk Ridge", "Osk Ridge makes slow electronic music from field recordings."),
        };

        public List<Album> Albums { get; } = new()
        {
            new(4001, "Harbour Lights", 3001, "2021-03-12", [5001, 5002, 5003, 5004]),
            new(4002, "Quiet Engines", 3002, "2022-09-30", [5005, 5006, 5007]),
            new(4003, "North Window", 3003, "2023-01-20", [5008, 5009, 5010]),
        };

        public List<Track> Tracks { get; } = new()
        {
            new(5001, "Harbour Lights", 3001, 4001, 1, 214), new(5002, "Night Train", 3001, 4001, 2, 187),
            new(5003, "Salt and Stone", 3001, 4001, 3, 241), new(5004, "Last Ferry", 3001, 4001, 4, 199),
            new(5005, "Quiet Engines", 3002, 4002, 1, 203), new(5006, "Paper Moon", 3002, 4002, 2, 176),
            new(5007, "Lantern Song", 3002, 4002, 3, 222), new(5008, "North Window", 3003, 4003, 1, 305),
            new(5009, "Frost Field", 3003, 4003, 2, 268), new(5010, "Low Sun", 3003, 4003, 3, 290),
        };

        public List<Playlist> Playlists { get; } = new()
        {
            new() { Uuid = Guid.Parse("7d1f6c2a-0a4e-4b7e-9d7e-1c2b3a4d5e01"), Title = "Evening Calm", Description = "Slow songs for the evening.", Type = "EDITORIAL", Created = new(2024, 1, 5), LastUpdated = new(2024, 6, 1), TrackIds = [5001, 5005, 5008, 5010] },
            new() { Uuid = Guid.Parse("7d1f6c2a-0a4e-4b7e-9d7e-1c2b3a4d5e02"), Title = "Morning Drive", Description = "Up-tempo songs for the road.", Type = "EDITORIAL", Created = new(2024, 2, 9), LastUpdated = new(2024, 5, 3), TrackIds = [5002, 5006, 5007, 5009] },
        };

        public List<Mix> Mixes { get; } = new() { new("0001a2b3c4d5e6f7", "My Daily Discovery", [5003, 5006, 5009, 5001]) };

        /// <summary>The editorial pages (featured, moods, genres, rising) and their collections; each collection offers the whole catalogue.</summary>
        public Dictionary<string, List<Collection>> Editorial { get; } = new()
        {
            ["featured"] = [new("New Arrivals", "new"), new("Staff Picks", "picks")],
            ["moods"] = [new("Relax", "relax")],
            ["genres"] = [new("Pop", "pop"), new("Electronic", "electronic")],
            ["rising"] = [new("Rising", "rising")],
        };

        public Dictionary<string, Code> Codes { get; } = new();
        public List<Token> Tokens { get; } = new();

        /// <summary>The user's favourites by kind (albums, artists, tracks, playlists): id and when added.</summary>
        public Dictionary<string, Dictionary<string, DateTime>> Favorites { get; } = new()
        {
            ["albums"] = new(), ["artists"] = new(), ["tracks"] = new(), ["playlists"] = new(),
        };

        public Artist Artist(int id) => Artists.FirstOrDefault(a => a.Id == id);
        public Album Album(int id) => Albums.FirstOrDefault(a => a.Id == id);
        public Track Track(int id) => Tracks.FirstOrDefault(t => t.Id == id);
        public Playlist Playlist(Guid id) => Playlists.FirstOrDefault(p => p.Uuid == id);

        public string NewCode(string clientId, string redirectUri, string challenge)
        {
            var code = Random(24);
            Codes[code] = new Code(code, clientId, redirectUri, challenge, DateTime.UtcNow.AddMinutes(10));
            return code;
        }

        public Token NewToken(string refreshToken = null)
        {
            var token = new Token(Random(32), refreshToken ?? Random(32), DateTime.UtcNow.AddHours(1));
            Tokens.Add(token);
            return token;
        }

        /// <summary>The PKCE S256 challenge of a verifier: base64url of its SHA-256, without padding.</summary>
        public static string Challenge(string verifier) =>
            Convert.ToBase64String(SHA256.HashData(Encoding.ASCII.GetBytes(verifier ?? ""))).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        static string Random(int bytes) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
    }
}
