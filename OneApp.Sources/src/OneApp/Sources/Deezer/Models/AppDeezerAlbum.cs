/*
 * Converts a Deezer album entity into the app's album model, filling ids, artist, tracks, track
 * ids, cover URLs and availability. A null entity gives an album with only ContentSource set. The
 * artist is always built through AppDeezerArtist's constructor, which accepts a null artist.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Sources.Deezer.Utilities;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Interfaces.Playback;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Models;

public class AppDeezerAlbum : AppAlbum
{
    [JsonConstructor]
    public AppDeezerAlbum()
    {
    }

    public AppDeezerAlbum(Entities.DeezerAlbum deezerAlbum)
    {
        ContentSource = ContentSource.Deezer;

        if (deezerAlbum == null)
        {
            return;
        }

        // If parsing fails, releaseDate keeps its default value, so ReleaseYear becomes 1 while
        // ReleaseDate keeps the raw string.
        _ = DateTime.TryParse(deezerAlbum.ReleaseDate, out DateTime releaseDate);

        Id = deezerAlbum.Id.ToString();
        Title = deezerAlbum.Title;
        // One artist object backs MainArtist, Artists and DeezerOnly_Artist.
        DeezerOnly_Artist = new AppDeezerArtist(deezerAlbum.Artist);
        MainArtist = DeezerOnly_Artist;
        Artists = new List<AppArtist> { DeezerOnly_Artist };
        TracksUrl = deezerAlbum.Tracklist;
        ReleaseDate = deezerAlbum.ReleaseDate;
        ReleaseYear = releaseDate.Year;
        DeezerOnly_TimeAdded = deezerAlbum.TimeAdded;

        Tracks = deezerAlbum.Tracks?.ToITracks() ?? [];
        // Tracks without an Id are skipped, and a missing track list gives empty lists.
        TrackIds = deezerAlbum.Tracks?.Data.Where(t => t.Id != null).Select(t => t.Id.ToString()).ToList() ?? [];
        Image.SmallImageUrl = deezerAlbum.CoverSmall;
        Image.MediumImageUrl = deezerAlbum.CoverMedium;
        Image.LargeImageUrl = deezerAlbum.CoverBig;
        Image.XtraLargeImageUrl = deezerAlbum.CoverXl;

        // Only an Available value equal to false clears the flag; any other value leaves it true.
        bool unavailable = deezerAlbum.Available == false;
        DeezerOnlyIsAvailable = !unavailable;
    }

    public bool DeezerOnlyIsAvailable { get; set; }

    public double DeezerOnly_TimeAdded { get; set; }

    public AppDeezerArtist DeezerOnly_Artist { get; set; }
}
