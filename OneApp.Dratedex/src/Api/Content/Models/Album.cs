/*
 * Album model read from JSON by System.Text.Json, carrying naming, artist, release and image data
 * plus a private _links object that is set only from JSON or the protected constructor.
 * BindBnrContext passes the protocol API and path on to those links, and GetTrackListRequest asks
 * the same links for a request that returns the album's tracks as a ContentTrackList. When _links
 * is absent, binding does nothing and the track-list request is null.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.Albums;
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Album : PlayableContent
    {
        /// <summary>
        /// Parameterless constructor used by the JSON serializer; every property starts at its
        /// default until the payload fills it.
        /// </summary>
        public Album()
        {
        }

        /// <summary>
        /// Builds an album in code rather than from JSON, for derived types; the links object
        /// passed here is the one later binding and track-list requests work through.
        /// </summary>
        protected Album(
            string id,
            string name,
            string artistName,
            string artistNameNormalized,
            List<Artist> artists,
            int releaseYear,
            bool isCompilation,
            int? discNumber,
            string genre,
            BnrImage bnrImage,
            AlbumLinks links)
            : base(id)
        {
            Name = name;
            ArtistName = artistName;
            ArtistNameNormalized = artistNameNormalized;
            Artists = artists;
            ReleaseYear = releaseYear;
            IsCompilation = isCompilation;
            DiscNumber = discNumber;
            Genre = genre;
            BnrImage = bnrImage;
            _links = links;
        }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("name")]
        public string? Name { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("ArtistName")]
        public string? ArtistName { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("ArtistNameNormalized")]
        public string? ArtistNameNormalized { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("artist")]
        public List<Artist>? Artists { get; set; }

        /// <summary>
        /// Private, so [JsonInclude] is what lets the serializer fill it from the "_links"
        /// property; outside code reaches it only through BindBnrContext and GetTrackListRequest.
        /// </summary>
        [JsonPropertyName("_links")]
        [JsonInclude]
        private AlbumLinks? _links;

        [JsonPropertyName("releaseYear")]
        public int ReleaseYear { get; set; }

        [JsonPropertyName("isCompilation")]
        public bool IsCompilation { get; set; }

        [JsonPropertyName("discNumber")]
        public int? DiscNumber { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("genre")]
        public string? Genre { get; set; }

        [JsonPropertyName("image")]
        public BnrImage? BnrImage { get; set; }

        /// <summary>
        /// Albums never report a specific provider and always return Unknown.
        /// </summary>
        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Unknown;
        }

        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            _links?.BindParentContext(protocolApi, path);
        }

        /// <summary>
        /// Returns null when the album came without links, so callers check for null before
        /// sending.
        /// </summary>
        public BnrRequest<ContentTrackList>? GetTrackListRequest()
        {
            return _links?.GetTrackListRequest();
        }
        
    }
}
