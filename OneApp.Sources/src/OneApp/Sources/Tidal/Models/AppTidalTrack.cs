/*
 * Maps a Tidal track entity to an app track, wrapping its nested artist, album and artist list in
 * Tidal wrappers. Audio quality comes from the entity's media metadata. Availability is read live
 * from the stored entity's stream-ready flag. A null entity leaves only ContentSource set, and
 * equality compares string ids.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Entities;
using System;
using System.Collections.Generic;

namespace OneApp.Sources.Tidal.Models
{
    public class AppTidalTrack : AppTrack
    {
        #region Initialization
        public AppTidalTrack(TidalTrack tidalTrack = null, DateTime? dateAdded = null)
        {
            ContentSource = ContentSource.Tidal;

            if (tidalTrack == null) return;

            TidalTrack = tidalTrack;
            Id = tidalTrack.Id.ToString();
            Title = tidalTrack.Title ?? string.Empty;
            Readable = true;
            // A missing duration becomes 0, just as a missing explicit flag below becomes false.
            Duration = tidalTrack.Duration.GetValueOrDefault();
            SourceUrl = tidalTrack.Url;

            if (tidalTrack.Artist != null)
                Artist = new AppTidalArtist(tidalTrack.Artist);

            if (tidalTrack.Album != null)
                Album = new AppTidalAlbum(tidalTrack.Album);

            IsExplicit = tidalTrack.Explicit.GetValueOrDefault();
            BestAudioQuality = TrackQuality.GetBestTidalAudioQualityFromMetaData(tidalTrack.MediaMetadata);

            // Artists always gets a new list, which is empty when the entity has no artist list.
            // It is separate from the single Artist above.
            Artists = new List<AppArtist>();
            foreach (var artist in tidalTrack.Artists ?? new List<TidalArtist>())
            {
                Artists.Add(new AppTidalArtist(artist));
            }

            DateAdded = dateAdded;
            VolumeNumber = tidalTrack.VolumeNumber;
        }
        #endregion

        #region Properties
        public DateTime? DateAdded { get; }

        public int PlaylistIndexIfAny { get; set; }
        /// <summary>
        /// Because TidalTrack is settable, replacing it changes IsAvailable, and a null track
        /// reports unavailable.
        /// </summary>
        public override bool IsAvailable => TidalTrack?.StreamReady == true;
        public TidalTrack TidalTrack { get; set; }

        #endregion
        #region Methods
        public override bool Equals(object obj)
            => obj is AppTidalTrack track && Id == track.Id;
        #endregion
    }
}
