/*
 * Declares what a Tidal music manager offers: sign-in state and session data, sub-managers for
 * favourites, user playlists and subscriptions, and lists of editorial and user content. It also
 * offers async calls to check authentication, load content and fetch track radio.
 */
using OneApp.Core.Interfaces.Managers.Music;
using OneApp.Sources.Tidal.Access;
using OneApp.Core.Models.Playback;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Manager;

namespace OneApp.Sources.Tidal.Managers.Interfaces;

public interface ITidalMusicManager
{
    event EventHandler<bool> IsSignedIntoTidalChanged;
    AppSessionTidalInformation SessionInformation { get; }

    string UserId { get; }

    bool HasValidAccessToken { get; }
    ITidalFavouriteManager FavouriteManager { get; }
    ITidalUserPlaylistManager UserPlaylistManager { get; }

    ITidalUserSubscriptionManager TidalUserSubscriptionManager { get; }

    ITidalIdentity TidalIdentity { get; }

    /// <summary>
    /// These content properties have only getters, but the returned lists are still mutable, so a
    /// caller holding one can change what the manager exposes.
    /// </summary>
    List<AppPlaylist> BrandPlaylist { get;  }
    List<MoodsAppCollection> MoodsList { get;  }
    List<GenresAppCollection> GenresList { get;  }
    List<FeaturedAppCollection> EditorialFeatureCollections { get;  }
    List<RisingAppCollection> EditorialRisingCollections { get;  }
    MediaContentCategory<AppTidalMix> EditorialUserMixes { get; }
    MediaContentCategory<AppTidalArtist> UserArtists { get; }
    Task<IEnumerable<AppTidalTrack>> GetTidalTrackRadioFromTrackIdAsync(string trackId);
    Task<bool> IsAuthenticatedAsync();
    Task LoadContentAsync();
    Task LoadInitialContentAsync();
}
