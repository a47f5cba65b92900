/*
 * Converts a Deezer track entity into the app's track model and recursively converts its
 * alternative track, album and artist when they are present.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Utilities;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Models;

public class AppDeezerTrack : AppTrack
{
    [JsonConstructor]
    public AppDeezerTrack()
    {
    }

    public AppDeezerTrack(DeezerTrack deezerTrack)
    {
        ContentSource = ContentSource.Deezer;

        if (deezerTrack == null)
        {
            return;
        }

        // A null id or title becomes an empty string rather than null.
        Id = deezerTrack.Id?.ToString() ?? string.Empty;
        Title = deezerTrack.Title ?? string.Empty;
        DeezerTrack = deezerTrack;
        // Readable is always set to true here; IsAvailable judges availability separately.
        Readable = true;
        IsExplicit = deezerTrack.ExplicitLyrics;
        Duration = DeezerUtil.ParseDurationToSeconds(deezerTrack.Duration ?? default);
        SourceUrl = deezerTrack.Link;
        TimeAdded = deezerTrack.TimeAdded;

        if (deezerTrack.AlternativeTrack != null)
        {
            AlternativeTrack = new AppDeezerTrack(deezerTrack.AlternativeTrack);
        }

        if (deezerTrack.Album != null)
        {
            Album = new AppDeezerAlbum(deezerTrack.Album);
        }

        if (deezerTrack.Artist != null)
        {
            Artist = new AppDeezerArtist(deezerTrack.Artist);
            // Artists is set only when the entity has an artist.
            Artists = new List<AppArtist> { Artist };
        }
    }

    /// <summary>
    /// True when there is no entity, when Readable is anything but false, or when an alternative
    /// track exists. For example, Readable false with no alternative gives false.
    /// </summary>
    public override bool IsAvailable => DeezerTrack?.Readable != false || DeezerTrack.AlternativeTrack != null;

    public DeezerTrack DeezerTrack { get; }

    public AppDeezerTrack AlternativeTrack { get; set; }

    public double TimeAdded { get; set; }
}
