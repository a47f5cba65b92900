/*
 * See-more page that builds its items from the Deezer editorial held in DeezerEditorialCache
 * instead of fetching, so that editorial must already be cached;
 * DeezerEditorialCollectionPageModel stores it when it loads an editorial. DataType selects which
 * cached collection is read, and each content item becomes a list cell wired to a play command and
 * a more-actions command. Playable media types show as a list, sorting is turned off and search
 * does nothing.
 */
using OneApp.Interfaces;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.PageModels.Media;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;

namespace OneApp.ViewModels.Media.Deezer;

public class CachedMediaSeeMorePageModel : MediaSeeMorePageModelBase
{
    public const string CachedDataParameterKey = "CachedDataParameterKey";
    private readonly IMediaActionSheetManager _mediaActionSheetManager;

    public CachedMediaSeeMorePageModel(IAppServices appServices, IAppManagers appManagers, IMediaActionSheetManager mediaActionSheetManager, INewMusicManager newMusicManager, ISheetManager sheetManager, Lazy<IDeezerApi> deezerApi, Lazy<ITidalApi> tidalApi, Lazy<INetRadioClient> netRadioClient)
        : base(appServices, appManagers, newMusicManager, sheetManager, deezerApi, tidalApi, netRadioClient)
    {
        _mediaActionSheetManager = mediaActionSheetManager;
    }

    protected override Task OnDerivedViewInitializedAsync(Parameters.SeeMoreNavigationParameter parameters)
    {
        // Set before the base initialization runs, so the layout choice is already made when the
        // base continues.
        ShowAsList = DataType.IsPlayableMedia();

        return base.OnDerivedViewInitializedAsync(parameters);
    }

    protected override Task<List<MediaItemViewModelBase>> GetMediaItemsAsync()
    {
        // A missing cached editorial or a null collection gives an empty list rather than an
        // error; only a data type outside these six throws.
        var newMedias = DataType switch
        {
            MediaDataTypesEnum.EditorialSelectionAlbums => CreateListItems(DeezerEditorialCache.DeezerEditorial?.Albums)
                .ToList(),
            MediaDataTypesEnum.EditorialSelectionPlaylist => CreateListItems(DeezerEditorialCache.DeezerEditorial?.Playlists)
                .ToList(),
            MediaDataTypesEnum.EditorialSelectionArtists => CreateListItems(DeezerEditorialCache.DeezerEditorial?.Artists)
                .ToList(),
            MediaDataTypesEnum.EditorialSelectionTracks => CreateListItems(DeezerEditorialCache.DeezerEditorial?.Tracks)
                .ToList(),
            MediaDataTypesEnum.EditorialSelectionSelectionAlbums => CreateListItems(DeezerEditorialCache.DeezerEditorial?.SelectionAlbums)
                .ToList(),
            MediaDataTypesEnum.EditorialSelectionReleasesAlbums => CreateListItems(DeezerEditorialCache.DeezerEditorial?.ReleasesAlbums)
                .ToList(),
            _ => throw new NotSupportedException($"Deezer editorial data type is not supported - {DataType}")
        };
        // The items come straight from the cache, so the list is returned as an already completed
        // task.
        return Task.FromResult(newMedias);
    }

    protected override bool SupportsSorting()
    {
        return false;
    }

    protected override void GoToSearch()
    {
    }

    /// <summary>
    /// Each cell gets its own pair of commands, both pointing back at this page's handlers.
    /// </summary>
    private IEnumerable<MediaItemViewModelBase> CreateListItems(IEnumerable<IContentItem>? contentItems)
    {
        var result = contentItems?
            .Select(x =>
                MainMediaItemCellFactory.ListCellFactory.ConvertContentItemToListItemCell(
                    x,
                    new Command<MediaListItemCellViewModelBase>(MediaItemSelected),
                    new Command<MediaListItemCellViewModelBase>(ItemMoreSelected)));

        // Null input ends up here as an empty sequence, so callers never receive null.
        return result ?? [];
    }

    private void MediaItemSelected(MediaListItemCellViewModelBase mediaListItemCellViewModelBase)
    {
        // The Cast is deferred, so the check that each DataSource is an ITrack happens only when
        // the sequence is enumerated.
        var contentItems = MediaItems.Select(x => x.DataSource).Cast<ITrack>();

        // When MediaSeeMoreContentExecutor is null nothing plays, and a null ContentId is passed
        // as an empty string.
        MediaSeeMoreContentExecutor?.PlayMediaItem(mediaListItemCellViewModelBase, ContentId ?? string.Empty,
            contentItems);
    }

    private async void ItemMoreSelected(MediaItemViewModelBase item)
    {
        await _mediaActionSheetManager.OpenActionSheetAsync(item);
    }
}
