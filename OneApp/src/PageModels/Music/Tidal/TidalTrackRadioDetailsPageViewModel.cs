/*
 * Builds a Tidal track-radio page from a seed track passed in the navigation parameters. On view
 * initialization it parses the track, fills the header from it, and fetches radio tracks for that
 * track's id. The fetch then replaces ContentItem with the first returned track and fills
 * CollectionVM with one list cell per track. The play, more-sheet and search actions all read
 * ContentItem, and play also reads the cell list, so they depend on that fetch having run.
 */
using OneApp.Application.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Music.Base;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Models;

namespace OneApp.PageModels.Music.Tidal;

/// <summary>
/// Model for the Tidal Track Radio Details Page
/// </summary>
public class TidalTrackRadioDetailsPageViewModel : TidalRadioDetailsPageBaseViewModel
{
    /// <summary>
    /// The navigation parameter name under which the seed track is passed to this page.
    /// </summary>
    public const string TrackParameterKey = nameof(TrackParameterKey);

    private static readonly OneApp.Logging.ILogger _logger = OneApp.Logging.LoggerFactory.CreateLogger(nameof(TidalTrackRadioDetailsPageViewModel));

    public TidalTrackRadioDetailsPageViewModel(
        IAppServices appServices,
        OneApp.Core.Interfaces.Managers.IAppManagers appManagers,
        Lazy<ITidalApi> tidalApi,
        INewMusicManager newMusicManager,
        Lazy<IMediaActionSheetManager> mediaActionSheetManager)
        : base(appServices, appManagers, tidalApi, newMusicManager, mediaActionSheetManager)
    {
    }

    protected override ContainerTypeEnum? ContainerTypeEnum =>
        OneApp.Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.TrackRadio;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The loading scope covers both parsing and the radio fetch, and ends when the block
        // exits, including when an exception is thrown.
        using (PageLoader.CreateLoadingScope())
        {
            ContentItem = this.ParseNavigationParameterOrThrow<AppTrack>(parameters, TrackParameterKey);

            // The type pattern also rejects null, so the header and fetch run only for a parsed
            // AppTrack.
            if (ContentItem is AppTrack appTrack)
            {
                // The header uses the seed track's album art and title, with a fixed track-radio
                // subtitle and an empty fourth value.
                SetHeaderInfo(appTrack?.Album?.Image.LargeImageUrl, appTrack?.Title,
                    FeatureResources.TidalTrackRadio, string.Empty);

                // ContentItem still holds the seed track here, so the radio request uses the seed
                // track's id.
                await GetRadioTracksAsync(ContentItem.Id);
            }
        }
    }

    protected override MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet()
    {
        // A real sheet model is built only when the item is a Tidal track with its underlying
        // Tidal data; otherwise an empty cell model is returned.
        if (ContentItem is AppTidalTrack appTidalTrack && appTidalTrack.TidalTrack != null)
        {
            return GetPageItemCellViewModel(new AppTrackRadio(appTidalTrack.TidalTrack));
        }

        return new MusicListItemCellViewModel();
    }

    protected override void NavigateToMediaDetailsSearchPage()
    {
        // Search needs a track title, so nothing happens unless ContentItem is an AppTrack.
        if (ContentItem is AppTrack appTrack)
        {
            AppServices.Navigation.Media.NavigateToMediaApiSearchPage(
                MediaDataTypesEnum.TidalTrackRadio,
                appTrack.Title,
                ContentItem.Id);
        }
    }

    protected override void OnPlayContent(bool shuffle = false)
    {
        if (ContentItem != null)
        {
            // The query is lazy: the casts run when it is enumerated, and any cell that is not a
            // MusicListItemCellViewModel with an AppTrack data source makes that enumeration throw
            // InvalidCastException.
            var tracks = CollectionVM.Items.Cast<MusicListItemCellViewModel>().Select(x => x.DataSource).Cast<AppTrack>();

            // Playback runs without blocking the caller; a failure is logged here rather than
            // thrown back.
            BackgroundTask.RunNonBlocking(PlayContentExecutor.PlayTracksNowAsync(tracks, ContentItem.Id, OneApp.Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.TrackRadio, shuffle), exc =>
            {
                _logger.Error(exc, $"Media playback failed");
            });
        }
    }

    private async Task GetRadioTracksAsync(string trackId)
    {
        var tracks = await MediaRetriever.Details.GetTidalTrackRadioAsync(trackId, true);

        // On a null result, ContentItem keeps the seed track and the cell list is left untouched.
        if (tracks != null)
        {
            // An empty result sets ContentItem to null, which then makes the play, search and
            // more-sheet actions do nothing or fall back.
            ContentItem = tracks.FirstOrDefault();

            var listItemCells = new List<MediaListItemCellViewModelBase>();
            foreach (var track in tracks)
            {
                // Each cell gets its own selection and more-action commands, both bound to this
                // page's handlers.
                var trackCell = MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(track, new Command<MediaListItemCellViewModelBase>(ItemSelected), new Command<MediaListItemCellViewModelBase>(OnItemMoreAction));
                listItemCells.Add(trackCell);
            }

            // The finished list is assigned in one step, replacing any earlier cells.
            CollectionVM.Items = listItemCells;
        }
    }
}
