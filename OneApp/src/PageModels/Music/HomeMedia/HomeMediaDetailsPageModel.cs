/*
 * Shows one level of a DLNA media server's folder tree as a list of cells and plays its tracks on
 * the selected product. On initialization the page reads its source from MediaViewParameterCache:
 * either a container to browse through IDlnaApi, or a ready list of items. Each media object
 * becomes a playable track cell or a folder cell, and a folder cell reopens this same page type
 * for that folder. Further pages of 50 items are fetched on demand through LoadMoreItems, guarded
 * by the size of the last page and the item count at the last request. All playback commands hand
 * the loaded tracks to the content executor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Messaging;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Dlna.Api;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Models.Media;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.ViewModels.Media.HomeMedia;
using INavigationService = OneApp.Core.Interfaces.INavigationService;

namespace OneApp.PageModels.Music.HomeMedia;

public class HomeMediaDetailsPageModel : PageViewModelBase
{
    /// <summary>
    /// Page size the paging logic expects from the browse call; a returned page of any other size
    /// is taken as the last one.
    /// </summary>
    private const int NumberOfItemsLoadedForEachLoad = 50;

    /// <summary>
    /// Services held as Lazy are resolved on first use through the matching private properties
    /// below.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<IDlnaApi> _dlnaApi;
    private readonly Lazy<IProductManager> _productManager;
    private readonly INewMusicManager _newMusicManager;
    private readonly Lazy<IMediaActionSheetManager> _mediaActionSheetManager;
    private readonly Lazy<ISheetManager> _sheetManager;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("HomeMediaDetailsPageModel");

    /// <summary>
    /// Builds the track cells; one instance is reused for every batch mapped on this page.
    /// </summary>
    private MediaItemListCellFactory _mediaCellFactory;
    /// <summary>
    /// Items.Count recorded when the last load-more request started; compared against the current
    /// count to block a repeat request at the same offset.
    /// </summary>
    private int _lastIndex;
    /// <summary>
    /// Number of objects in the most recent browse result, not the running total; HasReachedEnd
    /// reads it.
    /// </summary>
    private int _contentCount;

    private Uri _contentUri;
    private string _contentId;

    private List<MediaActionButtonContainerRequest> _mediaButtonRequests = [];
    private ObservableCollection<ControlViewModelBase> _items = [];
    private bool _loadMoreInProgress;
    /// <summary>
    /// Set to true once any track is mapped and never reset, so it reflects every batch loaded so
    /// far.
    /// </summary>
    private bool _containsTracks;
    private bool _shouldShowPlayIcon;



    public HomeMediaDetailsPageModel(
        Lazy<INavigationService> navigationService,
        Lazy<INotificationManager> notificationManager,
        Lazy<IDlnaApi> dlnaApi,
        Lazy<IProductManager> productManager,
        Lazy<IMediaActionSheetManager> mediaActionSheetManager,
        Lazy<ISheetManager> sheetManager,
        INewMusicManager newMusicManager)
    {
        _navigationService = navigationService;
        _notificationManager = notificationManager;
        _productManager = productManager;
        _dlnaApi = dlnaApi;
        _mediaActionSheetManager = mediaActionSheetManager;
        _newMusicManager = newMusicManager;
        _sheetManager = sheetManager;

        // A lambda is needed because PlayTracksNow has an optional parameter and so does not match
        // the parameterless action RelayCommand takes.
        PlayTracksCommand = new RelayCommand(() => PlayTracksNow());
        LoadMoreItemsCommand = new RelayCommand(LoadMoreItems);

        _mediaCellFactory = new MediaItemListCellFactory();

        RightNavigationItems = new();
    }

    public RelayCommand LoadMoreItemsCommand { get; }

    public RelayCommand PlayTracksCommand { get; }

    public ICommand ButtonRequestsUpdatedCommand { get; set; }

    public List<MediaActionButtonContainerRequest> MediaButtonRequests
    {
        get => _mediaButtonRequests;
        set
        {
            Set(ref _mediaButtonRequests, value);

            // Lets the view rebuild its buttons whenever a new list is assigned; if no command has
            // been attached yet, the assignment only raises the property change.
            ButtonRequestsUpdatedCommand?.TryExecute();
        }
    }

    public ObservableCollection<ControlViewModelBase> Items
    {
        get => _items;
        private set => Set(ref _items, value);
    }

    public bool LoadMoreInProgress
    {
        get => _loadMoreInProgress;
        private set => Set(ref _loadMoreInProgress, value);
    }

    public bool ShouldShowPlayIcon
    {
        get => _shouldShowPlayIcon;
        private set => Set(ref _shouldShowPlayIcon, value);
    }

    protected override bool LongTitleAllowed => true;

    private IDlnaApi DlnaApi => _dlnaApi.Value;

    private INavigationService NavigationService => _navigationService.Value;

    private INotificationManager NotificationManager => _notificationManager.Value;

    private IMediaActionSheetManager MediaActionSheetManager => _mediaActionSheetManager.Value;

    private ISheetManager SheetManager => _sheetManager.Value;

    /// <summary>
    /// Set when a browse returns null; PlayTracksNow then does nothing.
    /// </summary>
    private bool FailedToLoad { get; set; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        using (PageLoader.CreateLoadingScope())
        {
            // A non-null container means this page was opened for a folder and must browse the
            // server; otherwise the cache already holds the items to show.
            var container = MediaViewParameterCache.Container;
            if (container is not null)
            {
                PageTitle = container.Title;
                _contentUri = container.ContentUri;
                _contentId = container.ContentId;

                await GetDlnaContentAsync();
            }
            else
            {
                var items = MediaViewParameterCache.MediaItems;
                var dlnaObjects = new List<MediaObject>();
                // Only DlnaViewModel entries carry a MediaObject; any other item in the cache is
                // dropped.
                foreach (var item in items)
                {
                    if (item is DlnaViewModel dlna)
                    {
                        dlnaObjects.Add(dlna.Item);
                    }
                }

                var localItems = MapMediaObjectsToLocalItems(dlnaObjects);
                Items = new ObservableCollection<ControlViewModelBase>(localItems);

                // Used as the title only in this branch; a browsed folder takes its title from the
                // container.
                PageTitle = MediaViewParameterCache.LabelHeader;
            }

            // The queue menu appears only when at least one track was mapped, which means it
            // depends on the first batch alone.
            if (Items.Any() && _containsTracks)
            {
                RightNavigationItems =
                [
                    new NavigationItem(ImageType.queuemusicicon, new RelayCommand(DisplayMoreSheet)),
                ];
            }

            MediaButtonRequests = CreateMediaButtonRequests(MediaDataTypesEnum.HomeMedia);
        }
    }

    /// <summary>
    /// Fetches one page starting at startIndex and appends it to Items, so earlier pages stay in
    /// place.
    /// </summary>
    private async Task GetDlnaContentAsync(int startIndex = 0)
    {
        var mediaObjects = await DlnaApi.Browse.BrowseItemsAsync(_contentUri, _contentId, startIndex);
        if (mediaObjects is null)
        {
            // Paging state is left unchanged here, so Items.Count still equals _lastIndex after a
            // failed load-more and no further request at that offset is made.
            FailedToLoad = true;
            await NotificationManager.ShowInteractiveNotificationAsync(
                new NotificationMessage(
                    FeatureResources.DlnaServerBrowseCouldNotRetrieveContent,
                    NotificationType.Error,
                    actionText: FeatureResources.DlnaServerCouldNotLoadGoHome,
                    clickAction: NavigateBackToHome));

            return;
        }

        // Example: a first page of 50 keeps paging open, and a later page of 30 sets this to 30 so
        // that HasReachedEnd becomes true.
        _contentCount = mediaObjects.Count;

        var localItems = MapMediaObjectsToLocalItems(mediaObjects);

        if (localItems.Count == 0)
        {
            _logger.Info($"No items loaded for {_contentUri}");
        }

        foreach (var item in localItems)
        {
            Items.Add(item);
        }
    }

    /// <summary>
    /// Side effects: sets _containsTracks and overwrites ShouldShowPlayIcon from this batch alone,
    /// so the last batch mapped decides the play icon. An empty batch counts as all tracks.
    /// </summary>
    private List<ControlViewModelBase> MapMediaObjectsToLocalItems(ICollection<MediaObject> mediaObjects)
    {
        var allItemsAreTracks = true;
        var localItems = new List<ControlViewModelBase>();
        foreach (var mediaObject in mediaObjects)
        {
            if (mediaObject.Type == DlnaType.Track)
            {
                _containsTracks = true;

                // The first command plays the tapped track and the second opens its action sheet.
                var trackModel = _mediaCellFactory.ConvertMediaObjectToListItemCell(
                    mediaObject,
                    new Command<MediaListItemCellViewModelBase>(HandleDlnaItem),
                    new Command<MediaListItemCellViewModelBase>(OnItemMoreAction));

                localItems.Add(trackModel);
            }
            else
            {
                // Non-track objects become a chevron cell whose parameter is the object itself,
                // which HandleDlnaFolder receives.
                localItems.Add(
                    new CommandActionCellViewModel(
                        mediaObject.Title,
                        new RelayCommand<MediaObject>(HandleDlnaFolder),
                        commandParameter: mediaObject,
                        rightFontImage: FontImageEnum.Chevronright));

                allItemsAreTracks = false;
            }
        }

        ShouldShowPlayIcon = allItemsAreTracks;

        return localItems;
    }

    private void NavigateBackToHome()
    {
        NavigationService.NavigateToMainTabNoHistory();
    }

    private void OnItemMoreAction(MediaListItemCellViewModelBase model)
    {
        // Runs the sheet without awaiting it, and a failure is only logged as a warning.
        BackgroundTask.RunNonBlocking(MediaActionSheetManager.OpenActionSheetAsync(model),
            exc => _logger.Warn(exc, "Failed to show action sheet for radio browse element"));
    }

    private async void HandleDlnaItem(MediaListItemCellViewModelBase mediaCell)
    {
        // Plays nothing when the cell holds no track or when no product is selected.
        if (mediaCell.DataSource is ITrack track && _productManager.Value.SelectedProduct is not null)
        {
            await _newMusicManager.ContentExecutor.PlayDlnaTrackAsync(track, ContentPlaybackActionTypeEnum.NowPlaying);
        }
    }

    private void HandleDlnaFolder(MediaObject mediaObject)
    {
        // Only containers can be opened; other non-track objects do nothing when tapped.
        if (mediaObject is MediaContainer container)
        {
            // Stores the folder in the cache that OnViewInitializedAsync of the new page reads, so
            // this call has to come before the navigation.
            MediaViewParameterCache.DlnaFolderPageTransition(container);

            NavigationService.Media.NavigateToHomeMediaDetailsPage();
        }
    }

    private async void PlayTracksNow(bool shuffle = false)
    {
        if (!FailedToLoad && Items is not null)
        {
            var tracks = GetTracksFromList();

            // Starts at index 0 of the loaded tracks, so tracks on pages not yet fetched are not
            // included.
            await _newMusicManager.ContentExecutor.PlayDlnaTracksAsync(tracks, 0, ContentPlaybackActionTypeEnum.NowPlaying, shuffle);
        }
    }

    private async void PlayTracksNext()
    {
        var tracks = GetTracksFromList();

        await _newMusicManager.ContentExecutor.PlayDlnaTracksAsync(tracks, 0, ContentPlaybackActionTypeEnum.Next);
    }

    private async void PlayTracksLast()
    {
        var tracks = GetTracksFromList();

        await _newMusicManager.ContentExecutor.PlayDlnaTracksAsync(tracks, 0, ContentPlaybackActionTypeEnum.Last);
    }

    /// <summary>
    /// Collects the tracks among the loaded cells in list order and skips folder cells.
    /// </summary>
    private List<ITrack> GetTracksFromList()
    {
        var tracks = new List<ITrack>();

        foreach (var item in Items)
        {
            if (item is MediaListItemCellViewModelBase mediaItem
                && mediaItem.DataSource is ITrack track)
            {
                tracks.Add(track);
            }
        }

        return tracks;
    }

    private async void LoadMoreItems()
    {
        // Example: after a first page of 50, Items.Count is 50 and _lastIndex is 0, so a load
        // starts at offset 50. When 30 more arrive, _contentCount becomes 30 and paging stops.
        // Items shown from the cache never set _contentCount, which stays 0, so that view never
        // loads more.
        if (!HasReachedEnd()
            && Items.Any()
            && !HasBeenLoadedBefore()
            && !LoadMoreInProgress)
        {
            // Recorded before the await so that a second trigger during or after this fetch sees
            // the same count and is skipped.
            _lastIndex = Items.Count;

            LoadMoreInProgress = true;

            // The current count is the server offset, which assumes Items holds only browsed
            // objects in server order.
            await GetDlnaContentAsync(Items.Count);

            LoadMoreInProgress = false;
        }
    }

    private bool HasBeenLoadedBefore()
    {
        // True when nothing was added since the last request began.
        return _lastIndex == Items.Count;
    }

    private bool HasReachedEnd()
    {
        return _contentCount != NumberOfItemsLoadedForEachLoad;
    }

    /// <summary>
    /// Chooses message and severity from the result: true reports the tracks as added to the queue,
    /// false reports the track as unavailable.
    /// </summary>
    private void ShowNotification(bool playResult)
    {
        _notificationManager.Value.ShowNotification(
            new NotificationMessage(
                playResult ? FeatureResources.NotificationPlayQueueAdded : FeatureResources.NotAvailableTrack,
                playResult ? NotificationType.Valid : NotificationType.Error));
    }

    private void DisplayMoreSheet()
    {
        // The three queue options differ only in the playback action sent with the loaded tracks.
        List<ActionCellBaseViewModel> cells =
        [
            new CommandActionCellViewModel(FeatureResources.QueueMenuPlayNow, new RelayCommand(() => PlayTracksNow()), null, ImageType.playicon),
            new CommandActionCellViewModel(FeatureResources.QueueMenuPlayNext, new RelayCommand(PlayTracksNext), null, ImageType.queuemusicnext),
            new CommandActionCellViewModel(FeatureResources.QueueMenuPlayLast, new RelayCommand(PlayTracksLast), null, ImageType.queuemusicnext),
        ];

        var sheetModel = new ListSheetModel(
            string.Empty,
            "",
            listOfCellViewModels: cells);

        SheetManager.DisplayListSheetAsync(sheetModel, false);
    }

    /// <summary>
    /// Builds two half-width buttons, shuffle and a dark-styled play, both running PlayTracksNow.
    /// </summary>
    private List<MediaActionButtonContainerRequest> CreateMediaButtonRequests(MediaDataTypesEnum mediaDataType)
    {
        var shuffleButton = new MediaActionButtonViewModel(ImageType.shuffleicon, FeatureResources.GeneralShuffle)
        {
            OuterCommand = new Command(PlayContentShuffled),
        };

        var playButton = new MediaActionButtonViewModel(ImageType.playicon, FeatureResources.Play, isDarkButtonStyle: true)
        {
            OuterCommand = new Command(PlayContent),
        };

        return
        [
            new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, shuffleButton),
            new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton),
        ];
    }

    private void PlayContentShuffled()
    {
        // Passes shuffle as true; the other paths use the default of false.
        PlayTracksNow(true);
    }

    private void PlayContent()
    {
        PlayTracksNow();
    }
}
