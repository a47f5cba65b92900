/*
 * Adds user-owned playlist handling to the Tidal playlist details page. It keeps its own
 * UserPlaylist copy: set from the playlist given at view initialization, and replaced whenever the
 * playlist is fetched again. While the page is loaded it listens to the user-playlist manager's
 * collection-changed event, and on each change it refetches the playlist and refreshes the header
 * and page. Every load after the first also refetches before the base load runs. The more sheet
 * opens with UserPlaylist as its context.
 */
using OneApp.Application.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;

using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Music.Tidal;

/// <summary>
/// <see cref="TidalUserPlaylistDetailsPageViewModel"/>.
/// </summary>
public class TidalUserPlaylistDetailsPageViewModel : TidalPlaylistDetailsPageViewModel
{
    private static readonly OneApp.Logging.ILogger _logger = OneApp.Logging.LoggerFactory.CreateLogger(nameof(TidalUserPlaylistDetailsPageViewModel));
    private readonly ITidalUserPlaylistManager _playlistManager;
    private readonly Lazy<ITidalApi> _tidalApi;

    /// <summary>
    /// Passed to the action sheet; may become null after a refetch that returns null.
    /// </summary>
    private AppTidalPlaylist UserPlaylist
    {
        get;
        set;
    }

    /// <summary>
    /// Stays false through the first load, so only the base load populates the page the first time;
    /// later loads refetch first.
    /// </summary>
    private bool _isInitialized;

    public TidalUserPlaylistDetailsPageViewModel(
        IAppServices appServices,
        IAppManagers appManagers,
        Lazy<ITidalApi> tidalApi,
        INewMusicManager musicManager,
        ISheetManager sheetManager,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<IMediaActionSheetManager> mediaSheetManager)
        : base(
            appServices,
            appManagers,
            tidalApi,
            musicManager,
            sheetManager,
            tinyMessengerHub,
            mediaSheetManager)
    {
        _playlistManager = musicManager.TidalMusicManager.UserPlaylistManager;
        _tidalApi = tidalApi;
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Subscribed on every load and removed on unload; two loads without an unload between them
        // would attach the handler twice.
        _playlistManager.OnUserPlaylistCollectionChanged += OnUserPlaylistCollectionChanged;

        if (_isInitialized)
        {
            await GetPlaylistAndUpdateHeaderDataAsync();
        }

        await base.OnDerivedLoadAsync();

        // Set only after the base load finishes, so a failing first load leaves it false.
        _isInitialized = true;
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _playlistManager.OnUserPlaylistCollectionChanged -= OnUserPlaylistCollectionChanged;

        return base.OnDerivedUnloadAsync();
    }

    protected override Task OnDerivedViewInitializedAsync(AppTidalPlaylist appPlaylist)
    {
        // Stored before the base handles the playlist, so UserPlaylist is available as soon as the
        // base load starts.
        UserPlaylist = appPlaylist;

        return base.OnDerivedViewInitializedAsync(appPlaylist);
    }

    protected override void NavigateToMediaDetailsSearchPage()
    {
        // Uses the base page's Playlist title and content id, and routes to the user-playlist
        // variant of the search page.
        AppServices.Navigation.Media.NavigateToUserPlaylistMediaApiSearchPage(
            MediaDataTypesEnum.TidalPlaylist,
            Playlist.Title,
            PageContentItemId);
    }

    protected override async Task OpenPageMoreSheetAsync()
    {
        var itemViewModel = CreateSheetModelForPageMoreSheet();
        await MediaSheetManager.OpenActionSheetAsync(itemViewModel, UserPlaylist);
    }

    /// <summary>
    /// Errors are caught inside the awaited method, so this event handler does not rethrow them.
    /// </summary>
    private async void OnUserPlaylistCollectionChanged(object sender, AppMediaUserPlaylistCollectionChangedEventArgs args)
    {
        await GetPlaylistAndUpdateHeaderDataAsync();
    }

    private async Task GetPlaylistAndUpdateHeaderDataAsync()
    {
        using (PageLoader.CreateLoadingScope())
        {
            try
            {
                // The refetch runs only when Playlist exists and its id parses as a GUID; for a
                // non-GUID id such as "abc" nothing is fetched or changed.
                if (Playlist is not null && Guid.TryParse(Playlist.Id, out var playlistGuid))
                {
                    UserPlaylist = await _tidalApi.Value.Details.Playlist.GetPlaylistsDetailsAsync(playlistGuid);

                    // The null-conditional access means a null fetch result clears the header
                    // values instead of throwing here.
                    SetHeaderInfo(UserPlaylist?.Image?.LargeImageUrl, UserPlaylist?.Title, UserPlaylist?.Subtitle, string.Empty);
                    await UpdatePageBasedOnPlaylistAsync(UserPlaylist);
                }
            }
            catch (Exception exception)
            {
                // Any failure is logged and swallowed; the loading scope still ends when the using
                // block exits.
                _logger.Error(exception, "Failed to update user playlist and header data");
            }
        }
    }
}
