/*
 * Media item for a Deezer playlist. It copies title, subtitle, image URLs and creation time from
 * the playlist, uses the Deezer music manager, and loads tracks from the playlist's track URL for
 * the play actions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Common.Menus;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Application.Services;

namespace OneApp.ViewModels.Media
{
  public class PlaylistViewModel : MediaItemViewModel
  {
    /// <summary>
    /// Playlist and its Image are dereferenced without checks, so both must be non-null.
    /// </summary>
    public PlaylistViewModel(AppPlaylist playlist) : base(playlist.Id)
    {
      Playlist = playlist;
      Title = playlist.Title;
      Subtitle = playlist.Subtitle;
      ThumbnailUrl = playlist.Image.SmallImageUrl;
      ArtMediumUrl = playlist.Image.MediumImageUrl;
      ArtBigUrl = playlist.Image.LargeImageUrl;
      ArtXlUrl = playlist.Image.XtraLargeImageUrl;
      TimeAdded = playlist.CreatedTimestampInTicks;
    }

    public AppPlaylist Playlist { get; }

    public override bool IsRadio => false;

    public override bool IsDeezerRelated => !IsRadio;

    public override void ShowMediaContent(IList<MediaItemViewModel> items)
    {
    }

    protected override IAppMediaManager OnPrepareManager()
    {
      return ServiceHelper.GetService<IDeezerMusicManager>();
    }

    protected override MenuInfo OnConstructItemMenu()
    {
      // The favorite entry is offered only for playlists the current user did not create. If
      // either the user id or the creator id is null, the playlist counts as someone else's, so
      // the entry appears.
      var canBeFavorite = !PlaylistWasCreatedByCurrentUser();

      return ConstructMultipleMediaItemsMenu(canBeFavorite);
    }

    protected override async Task<List<AppTrack>> GetTracksForItemAsync()
    {
      // Deezer tracks are cast to AppTrack; a null Playlist passes a null URL on to the API call.
      return (await GetTrackViewModelsFromDeezerAsync(Playlist?.TracksUrl)).Cast<AppTrack>().ToList();
    }

    protected override ContainerMetadata.ContainerTypeEnum? GetContainerType()
    {
      return ContainerMetadata.ContainerTypeEnum.Playlist;
    }

    private bool PlaylistWasCreatedByCurrentUser()
    {
      var currentUser = ServiceHelper.GetService<IDeezerIdentity>()?.UserId;
      var playlistCreator = Playlist?.CreatorId;

      return currentUser != null && playlistCreator != null && currentUser.Equals(playlistCreator);
    }
  }
}
