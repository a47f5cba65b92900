/*
 * Track from the Deezer catalogue, extending the base track with a Deezer object and always
 * reporting the Deezer provider. The public constructors build a track in code from a name, an
 * artist list or artist name, a numeric Deezer id and an optional mood-wheel item. They set the
 * other base fields to null or 0. The internal constructor passes every base field through
 * unchanged and attaches a given Deezer object.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;

namespace OneApp.Dratedex.Api.Content.Models.Tracks
{
    public class DeezerTrack : Track
    {
        /// <summary>
        /// Parameterless constructor used for deserialization; Deezer stays null unless the JSON
        /// has a "deezer" object.
        /// </summary>
        public DeezerTrack()
        {
        }

        /// <summary>
        /// Builds a track with an artist list and no image; the base track number and duration are
        /// 0, and Deezer holds only the id.
        /// </summary>
        public DeezerTrack(
            string id, 
            string name, 
            List<Artist>? artists, 
            long deezerId,
            MoodWheelItem? moodWheelItem)
            : base(id, name, null, null, artists, 0, null, 0, null, moodWheelItem, null, null)
        {
            Deezer = new Deezer(deezerId);
        }
        
        /// <summary>
        /// Same as the previous constructor but stores the given image as the track image, so
        /// GetMostSpecificImage returns it ahead of any artist image.
        /// </summary>
        public DeezerTrack(
            string id, 
            string name, 
            List<Artist>? artists, 
            long deezerId,
            MoodWheelItem? moodWheelItem, BnrImage image)
            : base(id, name, null, null, artists, 0, null, 0, image, moodWheelItem, null, null)
        {
            Deezer = new Deezer(deezerId);
        }
        
        /// <summary>
        /// Uses a plain artist name in place of an artist list, so Artists stays null and
        /// GetMostSpecificImage finds no artist image.
        /// </summary>
        public DeezerTrack(
            string id, 
            string name, 
            string? artistName,
            long deezerId,
            MoodWheelItem? moodWheelItem)
            : base(id, name, artistName, null, null, 0, null, 0, null, moodWheelItem, null, null)
        {
            Deezer = new Deezer(deezerId);
        }

        /// <summary>
        /// Copies every base field and takes a ready Deezer object, which may be null, instead of
        /// building one from an id.
        /// </summary>
        internal DeezerTrack(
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
            Deezer? deezer)
            : base(id, name, artistName, artistNameNormalized, artist, trackNumber, genre, duration, image, moodWheelItem, mood, links)
        {
            Deezer = deezer;
        }

        [JsonPropertyName("deezer")]
        public Deezer? Deezer { get; set; }

        /// <summary>
        /// Overrides the base logic, so a DeezerTrack reports Deezer even if DlnaTrackInfo is set.
        /// </summary>
        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Deezer;
        }
    }
}
