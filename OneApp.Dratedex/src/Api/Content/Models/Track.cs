/*
 * Base track model read from JSON, with naming, artist, numbering, genre, duration, image, mood
 * and link data. Derived types for Deezer, DLNA and placeholder tracks chain to the protected
 * constructor and override GetContentProvider. For a base track the provider is Dlna only when
 * DlnaTrackInfo has been set in code, and Unknown otherwise. GetMostSpecificImage prefers the
 * track's own image over the first artist's, and BindBnrContext forwards the protocol API and path
 * to the track links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.Info;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using OneApp.Dratedex.Api.Content.Models.Tracks;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Converters;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Track : PlayableContent
    {
        /// <summary>
        /// Marked so the serializer uses it; every property stays at its default until the JSON
        /// provides it.
        /// </summary>
        [JsonConstructor]
        public Track()
        {
        }

        /// <summary>
        /// Shared by the derived track types, which pass null or 0 for the fields they lack; for
        /// example, DeezerTrack passes 0 for the track number and duration.
        /// </summary>
        protected Track(
            string id,
            string name,
            string? artistName,
            string? artistNameNormalized,
            List<Artist>? artists,
            int trackNumber,
            string? genre,
            int duration,
            BnrImage? image,
            MoodWheelItem? moodWheelItem,
            Mood? mood,
            TrackLinks? links)
            : base(id)
        {
            Name = name;
            ArtistName = artistName;
            ArtistNameNormalized = artistNameNormalized;
            Artists = artists;
            TrackNumber = trackNumber;
            Genre = genre;
            Duration = duration;
            Image = image;
            Mood = mood;
            MoodWheelItem = moodWheelItem;
            Links = links;
        }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("_links")]
        public TrackLinks? Links { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("name")]
        public string? Name { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("artistName")]
        public string? ArtistName { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("artistNameNormalized")]
        public string? ArtistNameNormalized { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("artist")]
        [JsonConverter(typeof(ArtistListJsonConverter))]
        public List<Artist>? Artists { get; set; }
        
        /// <summary>
        /// Nullable here although the constructor takes a plain int, so constructed tracks always
        /// hold a number, 0 when unknown, while deserialized ones may hold null.
        /// </summary>
        [JsonPropertyName("trackNumber")]
        public int? TrackNumber { get; set; }

        // ReSharper disable once NullableOverLimitsApi
        [JsonPropertyName("genre")]
        public string? Genre { get; set; }

        [JsonPropertyName("duration")]
        public int? Duration { get; set; }

        [JsonPropertyName("image")]
        public BnrImage? Image { get; set; }

        [JsonPropertyName("mood")]
        public Mood? Mood { get; set; }
        
        [JsonPropertyName("moodWheelItem")]
        public MoodWheelItem? MoodWheelItem { get; set; }

        /// <summary>
        /// Has no JsonPropertyName, so its JSON name comes from the serializer's default naming;
        /// GetContentProvider reads it to decide the provider.
        /// </summary>
        public DlnaTrackInfo? DlnaTrackInfo { get; set; }

        public override ContentProvider? GetContentProvider()
        {
            // Any non-null DlnaTrackInfo makes the track report Dlna, whatever else it carries.
            if(DlnaTrackInfo != null)
            {
                return ContentProvider.Dlna;
            }

            return ContentProvider.Unknown;
        }

        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindParentContext(protocolApi, path);
        }

        /// <summary>
        /// Falls back to an empty string so display code never receives null for a track without a
        /// name.
        /// </summary>
        public override string ToString()
        {
            return Name ?? string.Empty;
        }
        
        /// <summary>
        /// Returns the track image or, failing that, the first artist's image, or null when neither
        /// is usable.
        /// </summary>
        public BnrImage? GetMostSpecificImage()
        {
            // Order sets priority: the track image comes first and the first artist's image
            // second; a missing artist list or artist yields null for that entry.
            List<BnrImage?> images = new List<BnrImage?>
            {
                Image,
                Artists?.FirstOrDefault()?.BnrImage
            };

            // An entry counts only if it is not null and Any() returns true for it, so an empty
            // track image falls through to the artist's image.
            return images.FirstOrDefault(i => i != null && i.Any());
        }
    }
}
