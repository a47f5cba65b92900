/*
 * Track served over DLNA, extending the base track with a Dlna object that holds an id and URL,
 * and always reporting the Dlna provider. The public constructors wrap the given DLNA id and URL
 * in a new Dlna object. The internal one copies every base field and takes the Dlna object as
 * given.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;

namespace OneApp.Dratedex.Api.Content.Models.Tracks
{
    public class DlnaTrack : Track
    {
        /// <summary>
        /// Parameterless constructor for deserialization; Dlna stays null unless the JSON has a
        /// "dlna" object.
        /// </summary>
        public DlnaTrack()
        {
        }

        /// <summary>
        /// Takes an artist name, so Artists stays null. The base constructor receives null for the
        /// image, so Image stays null here.
        /// </summary>
        public DlnaTrack(
            string id,
            string name,
            string? artistName,
            string? dlnaId,
            string? dlnaUrl,
            MoodWheelItem? moodWheelItem,
            BnrImage image)
            : base(id, name, artistName, null, null, 0, null, 0, null, moodWheelItem, null, null)
        {
            // The null-forgiving operators only quiet nullable warnings; a null id or URL is
            // stored as null in the new Dlna object.
            Dlna = new Dlna(dlnaId!, dlnaUrl!);
        }

        /// <summary>
        /// Takes an artist list and stores the given image as the track image, so
        /// GetMostSpecificImage returns it first.
        /// </summary>
        public DlnaTrack(
            string id,
            string name,
            List<Artist>? artists,
            string? dlnaId,
            string? dlnaUrl,
            MoodWheelItem? moodwheelItem, BnrImage image)
            : base(id, name, null, null, artists, 0, null, 0, image, moodwheelItem, null, null)
        {
            Dlna = new Dlna(dlnaId!, dlnaUrl!);
        }

        /// <summary>
        /// Copies every base field and attaches the given Dlna object, which may be null, without
        /// building a new one.
        /// </summary>
        internal DlnaTrack(
            string id,
            string name,
            string? artistName,
            string? artistNameNormalized,
            List<Artist>? artist,
            int trackNumber,
            string? genre,
            int duration,
            BnrImage? image,
            MoodWheelItem? moodWheelItem,
            Mood? mood,
            TrackLinks? links,
            Dlna? dlna)
            : base(id, name, artistName, artistNameNormalized, artist, trackNumber, genre, duration, image, moodWheelItem, mood, links)
        {
            Dlna = dlna;
        }
        
        [JsonPropertyName("dlna")]
        public Dlna? Dlna { get; set; }

        /// <summary>
        /// Always Dlna, whether or not the Dlna object or DlnaTrackInfo is set.
        /// </summary>
        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Dlna;
        }
    }
}
