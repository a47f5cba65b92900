/*
 * Builds an app-level album from a Tidal album entity and tags it as Tidal content. It fills in
 * the id, title, artists, release data, cover image URLs, best audio quality and explicit flag.
 * When there is no entity, only the content source is set. Two albums are equal when their string
 * ids match.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Utilities;
using System;
using System.Linq;

namespace OneApp.Sources.Tidal.Models
{
    public class AppTidalAlbum : AppAlbum
    {
        #region Initialization
        public AppTidalAlbum(TidalAlbum tidalAlbum = null, DateTime? dateAdded = null)
        {
            ContentSource = ContentSource.Tidal;

            // Returning here leaves Id, Title, artists and image at their base defaults.
            if (tidalAlbum == null) return;

            TidalAlbum = tidalAlbum;
            DateAdded = dateAdded;

            Id = tidalAlbum.Id.ToString();
            Title = tidalAlbum.Title;

            if (tidalAlbum.Artists?.Any() == true)
            {
                var mainArtist = tidalAlbum.Artists.FirstOrDefault();
                MainArtist = new AppTidalArtist(mainArtist);

                // Artists is a deferred Select, so each enumeration creates new AppTidalArtist
                // objects, and MainArtist is a separate instance for the first entry.
                Artists = tidalAlbum.Artists
                                .Select(x => new AppTidalArtist(x));
            }

            ReleaseDate = tidalAlbum.ReleaseDate;
            // On a null or unparsable date, TryParse leaves releaseDateTime at default(DateTime),
            // so ReleaseYear becomes 1. For "2019-05-10" it becomes 2019.
            DateTime.TryParse(tidalAlbum.ReleaseDate, out var releaseDateTime);
            ReleaseYear = releaseDateTime.Year;

            if (tidalAlbum.ImageCover != null)
            {
                TidalImageUrlRetriever.SetImage(
                    Image,
                    tidalAlbum.ImageCover,
                    "160x160",
                    "320x320",
                    "640x640",
                    "1080x1080");
            }

            BestAudioQuality = TrackQuality.GetBestTidalAudioQualityFromMetaData(tidalAlbum.Tags);
            IsExplicit = tidalAlbum.Explicit == true;
        }
        #endregion

        #region Properties
        public TidalAlbum TidalAlbum { get; }

        public DateTime? DateAdded { get; }
        #endregion

        #region Methods
        public override bool Equals(object obj)
            => obj is AppTidalAlbum album && Id == album.Id;
        #endregion
    }
}
