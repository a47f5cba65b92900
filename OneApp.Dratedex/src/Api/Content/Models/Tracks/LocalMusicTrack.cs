/*
 * Track from a local DLNA source, carrying its Dlna details. The two public constructors differ
 * only in naming the artist by a single name or by an Artist list. Both build Dlna from an id and
 * a URL, and pass track number 0, duration 0, and no normalized artist name, genre, mood or links.
 * The internal constructor forwards every field to Track unchanged and takes a ready Dlna object.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using System.Text.Json.Serialization;
namespace OneApp.Dratedex.Api.Content.Models.Tracks;

public class LocalMusicTrack : Track
{
    public LocalMusicTrack(string id, string name, string artistName, string dlnaId, string dlnaUrl, MoodWheelItem moodWheelItem,
                           BnrImage image)
        : base(id, name, artistName, null, null, 0, null, 0, image, moodWheelItem, null, null)
    {
        Dlna = new Dlna(dlnaId, dlnaUrl);
    }

    public LocalMusicTrack(string id, string name, List<Artist> artists, string dlnaId, string dlnaUrl, MoodWheelItem moodwheelItem,
                           BnrImage image)
        : base(id, name, null, null, artists, 0, null, 0, image, moodwheelItem, null, null)
    {
        Dlna = new Dlna(dlnaId, dlnaUrl);
    }

    internal LocalMusicTrack(string id, string name, string? artistName, string? artistNameNormalized, List<Artist>? artist, int trackNumber,
                             string? genre, int duration, BnrImage? image, MoodWheelItem? moodWheelItem, Mood? mood, TrackLinks? links, Dlna? dlna)
        : base(id, name, artistName, artistNameNormalized, artist, trackNumber, genre, duration, image, moodWheelItem, mood, links)
    {
        Dlna = dlna;
    }

    [JsonPropertyName("dlna")]
    public Dlna? Dlna { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.Dlna;
}
