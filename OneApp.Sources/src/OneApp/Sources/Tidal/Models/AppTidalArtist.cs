/*
 * Maps a Tidal artist entity into an app artist tagged as Tidal content. It copies the id, name,
 * role categories, picture URLs and an optional date added. A null entity yields an object with
 * only the content source set, and equality compares string ids.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Utilities;
using System;
using System.Linq;

namespace OneApp.Sources.Tidal.Models
{
    public class AppTidalArtist : AppArtist
    {
        #region Initialization
        public AppTidalArtist(TidalArtist tidalArtist = null, DateTime? dateAdded = null)
        {
            ContentSource = ContentSource.Tidal;

            if (tidalArtist == null) return;

            TidalArtist = tidalArtist;
            Id = tidalArtist.Id.ToString();
            Name = tidalArtist.Name;
            // Only each role's Category is kept, in the entity's order, as a concrete list.
            ArtistRoles = tidalArtist.ArtistRoles.Select(x=> x.Category).ToList();

            if (tidalArtist.Picture != null)
            {
                // Artist pictures use their own size strings, two of them non-square (160x107 and
                // 1080x720), unlike the square album covers.
                TidalImageUrlRetriever.SetImage(
                    Image, 
                    tidalArtist.Picture,
                    "160x107",
                    "320x320",
                    "750x750",
                    "1080x720");
            }

            DateAdded = dateAdded;
        }
        #endregion

        #region Properties
        public DateTime? DateAdded { get; }

        public TidalArtist TidalArtist { get; }
        #endregion

        #region Methods
        public override bool Equals(object obj)
            => obj is AppTidalArtist artist && Id == artist.Id;
        #endregion
    }
}
