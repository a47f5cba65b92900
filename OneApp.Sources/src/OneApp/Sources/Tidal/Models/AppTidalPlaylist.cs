/*
 * Wraps a Tidal playlist entity as an app playlist, copying identity, counts, timestamps and
 * square image URLs. It also works out whether the current user created the playlist and builds a
 * localized subtitle naming the creator. The userId given to the constructor is compared with the
 * creator's id for both. The parameterless constructor leaves everything, including ContentSource,
 * at defaults, while a null entity sets only ContentSource.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Logging;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Utilities;
using OneApp.Strings;
using System.Collections.Generic;

namespace OneApp.Sources.Tidal.Models
{
    public class AppTidalPlaylist : AppPlaylist
    {
        #region Intialization
        public AppTidalPlaylist()
        {

        }

        public AppTidalPlaylist(TidalPlaylist tidalPlaylist, string userId = "")
        {
            ContentSource = ContentSource.Tidal;

            if (tidalPlaylist == null) return;

            TidalPlaylist = tidalPlaylist;
            Id = tidalPlaylist.UUID.ToString();
            Title = tidalPlaylist.Title ?? string.Empty;
            TracksUrl = tidalPlaylist.Url ?? string.Empty;
            // A playlist with no type gets the enum's default value here, but GetSubtitle reads
            // the raw nullable type and gives such a playlist an empty subtitle.
            Type = tidalPlaylist.Type.GetValueOrDefault();
            IsCreatedByCurrentUser = GetIsCreatedByUser(tidalPlaylist, userId);
            Subtitle = GetSubtitle(tidalPlaylist, userId);
            Description = tidalPlaylist.Description;

            Unfinished.Tidal.TODO("XXX Creator info is limited -if the playlist is created by another user, we only get a userID which we cannot use in api to get more info");
            // CreatorId stays null when the playlist has no creator.
            CreatorId = tidalPlaylist.Creator?.Id.ToString();

            Duration = tidalPlaylist.Duration;
            NumberOfTracks = tidalPlaylist.NumberOfTracks;
            // Ticks are kept as the full 64-bit tick count.
            CreatedTimestampInTicks = tidalPlaylist.Created.Ticks;
            LastModifiedTimestampInTicks = tidalPlaylist.LastUpdated.Ticks;

            if (tidalPlaylist.SquareImage != null)
            {
                TidalImageUrlRetriever.SetImage(
                    Image,
                    tidalPlaylist.SquareImage,
                    "160x160",
                    "320x320",
                    "640x640",
                    "1080x1080");
            }
        }
        #endregion

        #region Properties
        public TidalPlaylist TidalPlaylist { get; }
        public TidalPlaylistTypesEnum Type { get; set; }
        public bool IsPrilatorBrandedPlaylist { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Chooses the subtitle by playlist type. Editorial playlists are credited to TIDAL and
        /// artist playlists to the creator's name. User playlists get the created-by-me text only
        /// when the current user is the creator. Any other or missing type gives an empty string.
        /// </summary>
        private string GetSubtitle(TidalPlaylist tidalPlaylist, string userId)
        {
            if (tidalPlaylist.Type.HasValue)
            {
                switch (tidalPlaylist.Type.Value)
                {
                    case TidalPlaylistTypesEnum.EDITORIAL:
                        return FeatureResources.TidalPlaylistCreatedByXXX.SafeFormat("TIDAL");
                    case TidalPlaylistTypesEnum.ARTIST:
                        return FeatureResources.TidalPlaylistCreatedByXXX.SafeFormat(tidalPlaylist.Creator?.Name);
                    case TidalPlaylistTypesEnum.USER:
                        // A user playlist owned by someone else falls through to the empty
                        // subtitle.
                        if (GetIsCreatedByUser(tidalPlaylist, userId)) return FeatureResources.TidalPlaylistCreatedByMe;
                        break;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Compares the creator id, as a string, with userId. With no creator the left side is
        /// null, so the result is false even for an empty userId.
        /// </summary>
        private bool GetIsCreatedByUser(TidalPlaylist tidalPlaylist, string userId) 
            => tidalPlaylist.Creator?.Id.ToString() == userId;

        public override bool Equals(object obj)
            => obj is AppTidalPlaylist playlist && Id == playlist.Id;
        #endregion
    }
}
