// Stand-in for the Deezer music service's data, kept in memory: a small catalogue (artists, albums with their
// tracks, playlists, radios, one editorial page), one test user with a tier, the tokens handed out and the
// user's favourites and listening history.
using System.Security.Cryptography;

namespace DeezerApi
{
    public record DArtist(long Id, string Name, int Fans);
    public record DAlbum(long Id, string Title, long ArtistId, string ReleaseDate, long[] TrackIds);
    public record DTrack(long Id, string Title, long ArtistId, long AlbumId, int Duration);
    public record DPlaylist(long Id, string Title, long[] TrackIds);
    public record DRadio(long Id, string Title, long[] TrackIds);

    public class DeezerCatalogue
    {
        public const string TestUsername = "deezer.user@oneapp.test";
        public const string TestPassword = "Passw0rd!";
        public const long TestUserId = 880001;

        /// <summary>Whether the test user is on a paid tier (status 1); else free (status 0).</summary>
        public bool Premium { get; set; }

        public List<DArtist> Artists { get; } = [new(71, "Mira Sol", 12000), new(72, "Cobalt Street", 8400), new(73, "Elm & Ivy", 5300)];

        public List<DAlbum> Albums { get; } =
        [
            new(801, "Sunroom", 71, "2020-05-15", [9001, 9002, 9003]),
            new(802, "Neon Rain", 72, "2022-11-04", [9004, 9005, 9006]),
            new(803, "Paper Boats", 73, "2023-08-18", [9007, 9008]),
        ];

        public List<DTrack> Tracks { get; } =
        [
            new(9001, "Sunroom", 71, 801, 201), new(9002, "Golden Hour", 71, 801, 188), new(9003, "Open Window", 71, 801, 230),
            new(9004, "Neon Rain", 72, 802, 215), new(9005, "Night Bus", 72, 802, 197), new(9006, "Cobalt", 72, 802, 244),
            new(9007, "Paper Boats", 73, 803, 176), new(9008, "River Song", 73, 803, 208),
        ];

        public List<DPlaylist> Playlists { get; } = [new(6001, "Rainy Day", [9004, 9007, 9002]), new(6002, "Summer Evening", [9001, 9008, 9005, 9003])];

        public List<DRadio> Radios { get; } = [new(3301, "Indie Radio", [9007, 9004, 9001])];

        public Dictionary<string, (string Refresh, DateTime Expires)> Tokens { get; } = new();

        /// <summary>The user's favourites by kind (tracks, albums, artists, playlists, radios): id and when added (Unix seconds).</summary>
        public Dictionary<string, Dictionary<long, long>> Favorites { get; } = new()
        {
            ["tracks"] = new(), ["albums"] = new(), ["artists"] = new(), ["playlists"] = new(), ["radios"] = new(),
        };

        public List<long> History { get; } = new();

        public DArtist Artist(long id) => Artists.FirstOrDefault(a => a.Id == id);
        public DAlbum Album(long id) => Albums.FirstOrDefault(a => a.Id == id);
        public DTrack Track(long id) => Tracks.FirstOrDefault(t => t.Id == id);
        public DPlaylist Playlist(long id) => Playlists.FirstOrDefault(p => p.Id == id);

        public string NewToken()
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            Tokens[token] = (null, DateTime.UtcNow.AddHours(1));
            return token;
        }

        public bool Valid(string token) => token != null && Tokens.TryGetValue(token, out var t) && t.Expires > DateTime.UtcNow;
    }
}
