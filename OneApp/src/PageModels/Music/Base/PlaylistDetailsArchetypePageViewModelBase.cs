/*
 * Drives a playlist details page for any playlist type. On view initialization it reads the
 * playlist from the navigation parameters, fills the header, runs the derived class's setup and
 * then hands over to the base page. During loading it builds the header action buttons and, when
 * the selected product's preset manager is supported, fetches presets to mark the speaker-favorite
 * button. Playing takes the tracks from the collection items and starts playback in the
 * background. The speaker-favorite button opens a sheet whose result updates the button and
 * refreshes the cached presets, while derived classes fill the list through SetItems and may add a
 * duration tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Helpers.Media;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.ServicesInternal.Media;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Media;
using OneApp.Views.Media.Cells.Selectors;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Models.Product.Preset;
using OneApp.Core.OnlineSession.Helper;
using OneApp.Core.Interfaces.Services;
using OneApp.Helpers.Analytics;
using OneApp.Helpers.Media;
using TidalDurationHelper = OneApp.Helpers.TidalDurationHelper;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.MediaPlayback;
using OneApp.PageModels.Music.Search;
using OneApp.ResourcesHelpers;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Enums.Playlist;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retriever.Playlists;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Messages;
using OneApp.Sources.Tidal.UI.ContentAccess;
using OneApp.SourcesInternal.Interfaces.Playback;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.ViewModels.Navigation.Music;
using OneApp.ViewModels.Page;
using OneApp.ViewModels.Sheet;
using OneApp.ViewModels.Sheet.Options;

namespace OneApp.PageModels.Music.Base;

public abstract class PlaylistDetailsArchetypePageViewModelBase<TPlaylist> : MediaDetailsArchetypePageViewModelBase
    where TPlaylist : AppPlaylist
{
    /// <summary>
    /// Navigation parameter key under which the playlist is passed; nameof makes its value the
    /// string PlaylistParameterKey.
    /// </summary>
    public const string PlaylistParameterKey = nameof(PlaylistParameterKey);

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlaylistDetailsArchetypePageViewModelBase<TPlaylist>));

    private readonly ISheetManager _sheetManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    /// <summary>
    /// Created once in the constructor and handed to the button selector on every SetupButtons
    /// call, so its on or off state carries over when the page loads again.
    /// </summary>
    private readonly MediaActionToggleButtonViewModel _assignSpeakerFavoriteButton;
    private readonly PlaylistDetailsMediaButtonsSelector _mediaActionsButtonsProvider;
    /// <summary>
    /// Presets last read from the preset manager. It stays null while the manager is missing or
    /// unsupported, and it is read again after each successful assignment.
    /// </summary>
    private Dictionary<PresetKey, PresetData> _presets;

    protected PlaylistDetailsArchetypePageViewModelBase(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        ISheetManager sheetManager,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<IMediaActionSheetManager> mediaActionSheetManager)
        : base(appServices, appManagers, musicManager, mediaActionSheetManager)
    {
        _mediaActionsButtonsProvider = new PlaylistDetailsMediaButtonsSelector();
        // The button's command only runs on a tap, by which time _sheetManager below has been
        // stored.
        _assignSpeakerFavoriteButton = CreateAssignFavoriteToSpeakerButton();

        _sheetManager = sheetManager;
        _tinyMessengerHub = tinyMessengerHub;
    }

    protected override bool LongTitleAllowed => true;
    public override bool HasMiniPlayer => true;
    public override bool HasTabbar => true;

    protected abstract Task OnDerivedViewInitializedAsync(TPlaylist appPlaylist);

    protected TPlaylist Playlist { get; private set; }

    /// <summary>
    /// Empty string until Playlist is assigned during view initialization.
    /// </summary>
    protected override string PageContentItemId => (Playlist as AppPlaylist)?.Id ?? string.Empty;

    protected override ContainerMetadata.ContainerTypeEnum? ContainerTypeEnum => ContainerMetadata.ContainerTypeEnum.Playlist;

    /// <summary>
    /// Null when no product is selected; every caller checks IsSupported is true, so a missing
    /// manager is handled the same as an unsupported one.
    /// </summary>
    private IProductPresetManager PresetManager => AppManagers.ProductManager.SelectedProduct?.PresetManager;

    /// <summary>
    /// Lets derived pages hide the favorite button for some playlists; the result goes to the
    /// button selector in SetupButtons.
    /// </summary>
    protected virtual bool SupportsFavorites(TPlaylist playlist) => true;

    protected sealed override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Playlist is assigned first because the header and the derived hook read it, and it is in
        // place before the base initialization runs.
        Playlist = ParseNavigationParameterOrThrow<TPlaylist>(parameters, PlaylistParameterKey);
        SetHeaderInfo(Playlist.Image?.LargeImageUrl, Playlist.Title, Playlist.Subtitle);
        await OnDerivedViewInitializedAsync(Playlist);

        await base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        SetupButtons();
        ContentPlaybackStateDeterminator.Load();// Collection may be loaded after the playback state event

        // Without a supported preset manager, _presets stays null and the speaker-favorite button
        // keeps the state it was created with.
        if (PresetManager?.IsSupported is true)
        {
            _presets = await PresetManager.GetPresetsAsync();
            SpeakerFavoriteEvaluator.SetCurrentPresetButton(_assignSpeakerFavoriteButton, _presets, Playlist);
        }
    }

    protected override void NavigateToMediaDetailsSearchPage()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSearchPage(
            MediaDataTypesEnum.AppPlaylist,
            Playlist.Title,
            PageContentItemId);
    }

    protected override MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet()
    {
        return GetPageItemCellViewModel(Playlist);
    }

    protected override async void OnItemMoreAction(MediaListItemCellViewModelBase model)
    {
        await MediaSheetManager.OpenActionSheetAsync(
            model,
            Playlist);
    }

    protected void SetItems(List<MediaListItemCellViewModelBase> items)
    {
        // Replaces the whole list; OnPlayContent later reads these items as music cells to build
        // the play queue.
        CollectionVM.Items = items;
    }

    protected virtual void OnPlayContent(bool shuffle = false)
    {
        if (Playlist is AppTidalPlaylist { IsPrilatorBrandedPlaylist: true })
        {
            _tinyMessengerHub.Publish(TidalAnalyticsMessage.PRILATORPlaylistPlaybackStarted());
        }

        // Every item must be a MusicListItemCellViewModel whose DataSource is an AppTrack, or the
        // casts throw once the sequence is enumerated. The query is lazy, so it is walked once by
        // FirstOrDefault and again by playback.
        var tracks = CollectionVM.Items
            .Cast<MusicListItemCellViewModel>()
            .Select(x => x.DataSource)
            .Cast<AppTrack>();

        var firstTrack = tracks.FirstOrDefault();

        // A Deezer track with an alternative id is marked as playing under that id, even when
        // shuffling. Otherwise the first track is marked only for ordered play, and an empty list
        // marks an empty string.
        if (firstTrack is AppDeezerTrack { AlternativeTrack.Id: { } alternativeId })
        {
            ContentPlaybackStateDeterminator.OnTrackPlayed(alternativeId);
        }
        else if (!shuffle)
        {
            ContentPlaybackStateDeterminator.OnTrackPlayed(firstTrack?.Id ?? string.Empty);
        }

        // Playback is started without awaiting, from index 0 in the collection's default order; a
        // failure is only logged.
        BackgroundTask.RunNonBlocking(
            PlayContentExecutor.PlayTracksNowAsync(
                tracks,
                listOfTracksId: Playlist.Id,
                ContainerMetadata.ContainerTypeEnum.Playlist,
                shuffle: shuffle,
                0,
                sortingOption: MediaSortingOptionsEnum.CollectionDefault),
            exc => _logger.Error(exc, "Media playback failed"));
    }

    /// <summary>
    /// Adds a header tag only when the helper returns text for the duration, so a duration it
    /// renders as empty adds nothing.
    /// </summary>
    protected void AddDurationTagIfNeeded(int duration)
    {
        var rawDurationText = TidalDurationHelper.GetDurationAsFriendlyText(duration);
        if (!string.IsNullOrEmpty(rawDurationText))
        {
            HeaderTags.CreateAndAddTag(rawDurationText);
        }
    }

    private void SetupButtons()
    {
        // CommandParameter becomes the shuffle argument of OnPlayContent for each of these two
        // buttons.
        var playButton = new MediaActionButtonViewModel(
            ImageType.FontAwesome_PlayCircle)
        {
            OuterCommand = new Command<bool>(OnPlayContent),
            CommandParameter = true,
        };

        var shuffleButton = new MediaActionButtonViewModel(
            ImageType.FontAwesome_Shuffle,
            FeatureResources.Play,
            true)
        {
            OuterCommand = new Command<bool>(OnPlayContent),
            CommandParameter = false,
        };

        // From the favorites flag, preset support and whether the playlist was created by someone
        // else, the selector decides which buttons appear and how they are arranged.
        var supportsFavorites = SupportsFavorites(Playlist);
        var presetManagerCreated = PresetManager?.IsSupported is true;

        CollectionVM.HeaderVM.MediaButtonContainerVM.MediaButtonRequests =
                _mediaActionsButtonsProvider.GetMediaButtonRequests(
                               _assignSpeakerFavoriteButton,
                               FavoriteButtonVM,
                               playButton,
                               shuffleButton,
                               presetManagerCreated,
                               supportsFavorites,
                               !Playlist.IsCreatedByCurrentUser);
    }

    private MediaActionToggleButtonViewModel CreateAssignFavoriteToSpeakerButton()
    {
        // The same image is given for both toggle states, so the icon stays the same whether the
        // playlist is assigned or not.
        return new MediaActionToggleButtonViewModel(
            ImageType.Interface_Media_Favorite_Speaker,
            ImageType.Interface_Media_Favorite_Speaker)
        {
            OuterCommand = new GuardedRelayCommand(OnAssignSpeakerFavorite),
        };
    }

    private async void OnAssignSpeakerFavorite()
    {
        // Passes the cached _presets, which may still be null if loading has not finished or
        // presets are unsupported; the sheet reports back through OnAssignSpeakerFavoriteFinished.
        var sheetModel = new AssignFavoriteToSpeakerSheetModel(
            AppManagers,
            MusicManager,
            Playlist,
            Playlist.Title,
            new Command<ResultBlock<PresetKey>>(OnAssignSpeakerFavoriteFinished),
            _presets);

        await _sheetManager.DisplayMediaAssignFavoriteToSpeakerSheetAsync(sheetModel);
    }

    private async void OnAssignSpeakerFavoriteFinished(ResultBlock<PresetKey> result)
    {
        // A failed result leaves the button and the cached presets unchanged and publishes no
        // analytics.
        if (result.IsSuccess)
        {
            _tinyMessengerHub.Publish(TidalAnalyticsMessage.AddedContentToFavourites());

            SpeakerFavoriteEvaluator.SetFavoriteButtonState(_assignSpeakerFavoriteButton, result.Result);

            // Reading the presets again keeps the next assignment sheet in step with the preset
            // slot just used.
            if (PresetManager?.IsSupported is true)
            {
                _presets = await PresetManager.GetPresetsAsync();
            }
        }
    }
}
