/*
 * Runs the player screen. OnLoadAsync subscribes to the player manager's streams for source,
 * progress, queue, playback state, metadata, track id, index and queue settings, and maps each
 * value into bindable properties. The relay commands send user actions back to the player manager
 * or the selected product: skips, play/pause, seek, volume, shuffle, repeat, standby, source
 * choice and the CD changer. Skip commands stamp _lastSkipCalled, which briefly delays
 * playback-state handling. The TrackQueue handler that turns drags into moves is moved onto each
 * new queue collection. OnLoadAsync must run before the screen is used, and OnUnloadAsync undoes
 * its subscriptions and event handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Capability;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Multiroom;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Sound;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.Pages;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Managers.Unavailable;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Strings;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using OneApp.ViewModels.Multiroom;
using OneApp.ViewModels.Player;
using OneApp.ViewModels.Player.Controller;
using LogLevel = OneApp.Logging.LogLevel;

namespace OneApp.PageModels.Player;

internal class PlayerViewModel : ViewModelBase
{
    private readonly ILogger _logger = LoggerFactory.CreateLogger("PlayerViewModel");
    private readonly IAppManagers _appManagers;
    private readonly TidalMediaContentRetriever _mediaContentRetriever;
    /// <summary>
    /// Created with the field so the constructor can attach the seek command to it; an instance
    /// assigned later through ProgressViewModel does not get that command here.
    /// </summary>
    private PlayerProgressViewModel _progressViewModel = new ();
    private readonly IPlayerManager _playerManager;
    private readonly ISheetManager _sheetManager;
    private readonly IFavoritesManager _favoritesManager;
    private readonly IFeatureFlagManager _featureFlagManager;
    private readonly INewMusicManager _musicManager;
    /// <summary>
    /// -1 means no current track; with an empty queue EnableNextCommand compares -1 &lt; -1, which
    /// is false.
    /// </summary>
    private int _currentTrackIndex = -1;
    /// <summary>
    /// Whichever collection is held here carries the OnTrackQueueChanged handler; SetTrackQueue
    /// moves the handler when the collection is replaced.
    /// </summary>
    private ObservableCollection<PlayerTrackMetadata> _trackQueue;
    /// <summary>
    /// Chooses between SendPlayPause and SendPlayStop in PlayPauseStop; UpdateSource sets it from
    /// the source's control state.
    /// </summary>
    private bool _isPlayPause = true;
    private PlayerVolumeSliderViewModel _volumeViewModel;
    /// <summary>
    /// Holds the stream subscriptions made in OnLoadAsync so OnUnloadAsync can dispose them.
    /// </summary>
    private List<IDisposable> disposables = new List<IDisposable>();
    private bool _shuffle;
    private bool _repeat;
    private bool _playing;
    /// <summary>
    /// Stamped by every skip command; OnPlaybackStateChanged holds back states that arrive within
    /// one second of it.
    /// </summary>
    private DateTime _lastSkipCalled = DateTime.Now;
    private bool _queueVisible;
    private bool _supportsFavourite;
    private bool _isFavourite;
    private bool _supportsQueue;
    /// <summary>
    /// Together with the start index, remembers a removed queue item so a following Add can be
    /// reported as a move.
    /// </summary>
    private PlayerTrackMetadata _movePlayerQueueItem;
    private int? _movePlayerQueueItemStartIndex;
    private bool _supportsStandby;
    private bool _isMultiroom;
    private bool _canMultiroom;
    private bool? _hasMoreProductsOnAccount;
    private PlayerMultiroomViewModel _multiroomViewModel = new ();
    private ProductInfo _productInfo;
    private bool _hasCDChanger;
    private CDItemCellViewModel _currentCd;
    private SourceType? _sourceType;
    private string _sourceName;
    private SourceCapabilitiesBase _sourceCapabilities;
    private PlayerTrackMetadata _trackMetadata;
    private INavigationService _navigationService;
    private IProductManager _productManager;
    private IProduct _currentShownProduct;
    /// <summary>
    /// Fed by OnVolumeThrottler and drained into OnVolumeSliderChanged.
    /// </summary>
    private ThrottlingExecutor<int> _volumeThrottler;
    private bool _hasMoreSources;
    /// <summary>
    /// Rebuilt for each newly shown product, because it is constructed for one product.
    /// </summary>
    private PlayerSourcesController _sourcesController;
    private bool _isLegacyVolume;
    /// <summary>
    /// Loaded once on first need and shared by the metadata handler, the CD changer sheet and
    /// OnDiscSelected.
    /// </summary>
    private ObservableCollection<CDItemCellViewModel> _cdItems;
    
    /// <summary>
    /// Wires each command to its handler and seeds the volume slider, the legacy-volume flag, the
    /// shown product and the sources controller from the selected product. The selected product
    /// must be non-null here, because its Volume and ProductType are read without checks.
    /// </summary>
    public PlayerViewModel(IAppManagers appManagers, INavigationService navigationService, IProductManager productManager, IPlayerManager playerManager, ISheetManager sheetManager, IFavoritesManager favoritesManager, Lazy<ITidalApi> tidalApi, IFeatureFlagManager featureManager, INewMusicManager musicManager)
    {
        _appManagers = appManagers;
        _navigationService = navigationService;
        _productManager = productManager;
        _playerManager = playerManager;
        _sheetManager = sheetManager;
        _favoritesManager = favoritesManager;
        _mediaContentRetriever = new TidalMediaContentRetriever(tidalApi);
        _featureFlagManager = featureManager;
        _musicManager = musicManager;

        CDChangerSheetCommand = new RelayCommand(OpenCDChangerSheet);
        NextCommand = new RelayCommand(Next);
        PrevCommand = new RelayCommand(Prev);
        PrevOrReplayCommand = new RelayCommand(PrevOrReplay);
        PlayPauseStopCommand = new RelayCommand(PlayPauseStop);
        MultiRoomCommand = new RelayCommand(OpenMultiRoom);
        RepeatCommand = new RelayCommand(OnRepeat);
        ShuffleCommand = new RelayCommand(OnShuffle);
        OpenSourceCommand = new RelayCommand(OpenSourceSelect);
        StandbyCommand = new RelayCommand(OnStandby);
        LegacyVolumeUp = new RelayCommand(OnLegacyVolumeUp);
        LegacyVolumeDown = new RelayCommand(OnLegacyVolumeDown);
        _progressViewModel.OnSeekChangedCommand = new RelayCommand<int>(OnSeekManualChanged);

        // The slider runs from 0 to the product's current maximum volume and starts at its current
        // volume.
        _volumeViewModel = new PlayerVolumeSliderViewModel(0, _productManager.SelectedProduct.Volume.CurrentMaxVolume, _productManager.SelectedProduct.Volume.CurrentVolume);
        IsLegacyVolume = _productManager.SelectedProduct.ProductType == ProductTypeFactory.AllProducts.DranoLorConverter;
        // Recorded so OnLoadAsync can tell when another product has been selected since
        // construction.
        _currentShownProduct = _productManager.SelectedProduct;
        _sourcesController = new PlayerSourcesController(_productManager.SelectedProduct, _featureFlagManager);

        _volumeViewModel.UpdateOnSlide = true;
        // Slider values pass through this executor, built with 250 as its interval argument,
        // before they are sent as volume commands.
        _volumeThrottler = new ThrottlingExecutor<int>(OnVolumeSliderChanged, 250);
        _sourceCapabilities = playerManager.CapabilitiesBehavior.Value;

        SettingsIconButtonViewModel = new IconButtonViewModel
        {
            ImageType = ImageType.BottomSheetMenu,
            Command = new RelayCommand(DisplaySettingsSheet),
        };
    }
    
    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this reads (Deezer/Tidal/DLNA source with a queue id
    /// and either index &gt; 0 or shuffle) or a source that reports IsPrev. For example, Tidal with
    /// a queue id at index 0 and shuffle off is disabled unless IsPrev holds. Being computed, it
    /// must be raised by hand when its inputs change.
    /// </summary>
    public bool EnablePrevCommand => SourceType?.IsDeezerOrTidalOrDlna() == true
        && !string.IsNullOrEmpty(TrackMetadata?.QueueId)
        && (_currentTrackIndex > 0 || _shuffle)
        || SourceType?.IsPrev() == true;

    /// <summary>
    /// Reads (Deezer/Tidal/DLNA source with the index before the last queue entry) or shuffle or
    /// repeat or IsNext. At index 2 in a queue of 3, 2 &lt; 2 fails, so only shuffle, repeat or
    /// IsNext enable it. A null queue makes the comparison false.
    /// </summary>
    public bool EnableNextCommand => SourceType?.IsDeezerOrTidalOrDlna() == true
        && _currentTrackIndex < TrackQueue?.Count - 1
        || _shuffle
        || _repeat
        || SourceType?.IsNext() == true;

    public RelayCommand CDChangerSheetCommand { get; }

    public RelayCommand NextCommand { get; }

    public RelayCommand PrevOrReplayCommand { get; }

    public RelayCommand PrevCommand { get; }

    public RelayCommand PlayPauseStopCommand { get; }

    public RelayCommand MultiRoomCommand { get; }

    public RelayCommand RepeatCommand { get; }

    public RelayCommand ShuffleCommand { get; }

    public RelayCommand OpenSourceCommand { get; }

    public RelayCommand StandbyCommand { get; }

    public RelayCommand LegacyVolumeUp { get; }

    public RelayCommand LegacyVolumeDown { get; }

    public IconButtonViewModel SettingsIconButtonViewModel { get; }

    public PlayerMultiroomViewModel MultiroomViewModel
    {
        get => _multiroomViewModel;
        set => Set(ref _multiroomViewModel, value);
    }

    public ObservableCollection<PlayerTrackMetadata> TrackQueue
    {
        get => _trackQueue;
        set => Set(ref _trackQueue, value);
    }

    public PlayerVolumeSliderViewModel VolumeViewModel
    {
        get => _volumeViewModel;
        set => Set(ref _volumeViewModel, value);
    }

    public PlayerProgressViewModel ProgressViewModel
    {
        get => _progressViewModel;
        set => Set(ref _progressViewModel, value);
    }

    public bool Shuffle
    {
        get => _shuffle;
        set => Set(ref _shuffle, value);
    }

    public bool Repeat
    {
        get => _repeat;
        set => Set(ref _repeat, value);
    }

    public bool Playing
    {
        get => _playing;
        set => Set(ref _playing, value);
    }

    public bool QueueVisible
    {
        get => _queueVisible;
        set => Set(ref _queueVisible, value);
    }

    public bool SupportsQueue
    {
        get => _supportsQueue;
        set => Set(ref _supportsQueue, value);
    }

    public bool SupportsStandby
    {
        get => _supportsStandby;
        set => Set(ref _supportsStandby, value);
    }
    
    public bool SupportsFavourite
    {
        get => _supportsFavourite;
        set => Set(ref _supportsFavourite, value);
    }

    public bool IsFavourite
    {
        get => _isFavourite;
        set
        {
            // Only a real change sends the favourite to the favourites manager.
            // OnMetadataChangedAsync writes the backing field directly so that loading a track
            // does not add or remove it.
            if (Set(ref _isFavourite, value))
            {
                SetFavorite();
            }
        }
    }

    public ProductInfo ProductInfo
    {
        get => _productInfo;
        set => Set(ref _productInfo, value);
    }

    public bool HasCDChanger
    {
        get => _hasCDChanger;
        set => Set(ref _hasCDChanger, value);
    }

    public SourceType? SourceType
    {
        get => _sourceType;
        set => Set(ref _sourceType, value);
    }

    public string SourceName
    {
        get => _sourceName;
        set => Set(ref _sourceName, value);
    }

    public bool IsPlayPause
    {
        get => _isPlayPause;
        set => Set(ref _isPlayPause, value);
    }
    
    public int CurrentTrackIndex
    {
        get => _currentTrackIndex;
        set => Set(ref _currentTrackIndex, value);
    }

    public bool IsMultiroom
    {
        get => _isMultiroom;
        set
        {
            // The value is copied to the volume slider even when Set reports no change.
            Set(ref _isMultiroom, value);
            _volumeViewModel.IsMultiroom = value;
        }
    }

    /// <summary>
    /// Stays null until CheckIfHasMoreProducts runs during OnLoadAsync.
    /// </summary>
    public bool? HasMoreProductsOnAccount
    {
        get => _hasMoreProductsOnAccount;
        set => Set(ref _hasMoreProductsOnAccount, value);
    }

    public bool CanMultiroom
    {
        get => _canMultiroom;
        set => Set(ref _canMultiroom, value);
    }

    public bool IsLegacyVolume
    {
        get => _isLegacyVolume;
        set => Set(ref _isLegacyVolume, value);
    }

    public PlayerTrackMetadata TrackMetadata
    {
        get => _trackMetadata;
        set
        {
            // Null metadata is ignored, so the last shown track stays in place.
            if (value == null)
            {
                return;
            }
            else if (PlayerTrackMetadata.Comparison(_trackMetadata, value) == false)
            {
                // Reached only when PlayerTrackMetadata.Comparison reports the tracks differ. A
                // stored change also hands the track to the progress view and runs SetTrackInfo,
                // which resets progress to 0 and recomputes queue support.
                if (Set(ref _trackMetadata, value))
                {
                    _progressViewModel.TrackViewModel = value;
                    SetTrackInfo();
                }
            }
        }
    }

    public bool HasMoreSources
    {
        get => _hasMoreSources;
        set => Set(ref _hasMoreSources, value);
    }
    
    /// <summary>
    /// Runs without awaiting anything; the background tasks it starts finish on their own. A
    /// product switch is handled first so the subscriptions and initial information use the new
    /// product's sources controller and volume range.
    /// </summary>
    public async Task OnLoadAsync()
    {
        IProduct selectedProduct = _productManager.SelectedProduct;
        if (selectedProduct != null && _currentShownProduct != selectedProduct)
        {
            OnNewProductSelected(selectedProduct);
        }

        // Each subscription's handle is kept so OnUnloadAsync can end it.
        disposables.Add(_playerManager.SourceBehavior.Subscribe((source) =>
        {
            OnSourceChangedAsync(source);
        }));
        disposables.Add(_playerManager.ProgressBehavior.Subscribe((progress) =>
        {
            OnProgressChanged(progress);
        }));
        disposables.Add(_playerManager.TrackQueueBehavior.Subscribe((metadata) =>
        {
            OnPlayerQueueChanged(metadata);
        }));
        disposables.Add(_playerManager.PlaybackStateBehavior.Subscribe((playBackState) =>
        {
            OnPlaybackStateChanged(playBackState);
        }));
        disposables.Add(_playerManager.MetadataBehavior.Subscribe((metadata) =>
        {
            OnMetadataChangedAsync(metadata);
        }));
        disposables.Add(_playerManager.TrackIdBehavior.Subscribe((trackId) =>
        {
            OnCurrentTrackIdChanged(trackId);
        }));
        disposables.Add(_playerManager.CurrentIndexBehavior.Subscribe((index) =>
        {
            OnCurrentIndexChanged(index);
        }));
        disposables.Add(_playerManager.QueueStateBehavior.Subscribe((state) =>
        {
            OnQueueStateChanged(state);
        }));

        _playerManager.VolumeChanged += OnVolumeChanged;
        SetInitVolume();

        // Reattaches move tracking to a queue kept from an earlier load; queues arriving later get
        // it through SetTrackQueue.
        if (TrackQueue != null)
        {
            TrackQueue.CollectionChanged += OnTrackQueueChanged;
        }

        _productManager.SelectedProduct.Multiroom.FollowersChanged += OnFollowersChanged;

        // Reads the current stream values directly, so the screen is filled in even before any
        // subscription pushes a change.
        SetInitialInformation();
        _ = BackgroundTask.RunNonBlocking(SetHasMoreSourcesAsync());
        CheckIfHasMoreProducts();
        _ = BackgroundTask.RunNonBlocking(SetMultiroomFollowersAsync());
        SetSupportsStandby();
        UpdateSource();
    }

    /// <summary>
    /// Detaches the handlers that OnLoadAsync attached.
    /// </summary>
    public async Task OnUnloadAsync()
    {
        _playerManager.VolumeChanged -= OnVolumeChanged;

        foreach (var d in disposables)
        {
            d?.Dispose();
        }

        // Cleared so the next OnLoadAsync starts with an empty list and ended subscriptions are
        // not disposed twice.
        disposables.Clear();

        if (TrackQueue != null)
        {
            TrackQueue.CollectionChanged -= OnTrackQueueChanged;
        }

        _productManager.SelectedProduct.Multiroom.FollowersChanged -= OnFollowersChanged;
    }

    public void NavigateBack()
    {
        OverlayView.Instance.ClosePlayer();
    }

    /// <summary>
    /// Entry point for slider movement; values are sent to the product only through the throttler.
    /// </summary>
    public void OnVolumeThrottler(int volume)
    {
        _volumeThrottler.ChangeValue(volume);
    }

    /// <summary>
    /// Rebuilds the product-dependent pieces and then runs the metadata handler with a fresh
    /// PlayerTrackMetadata. This refreshes the source and favourite state for the new product.
    /// </summary>
    private void OnNewProductSelected(IProduct product)
    {
        _currentShownProduct = product;
        _sourcesController = new (product, _featureFlagManager);
        _volumeViewModel.MaxValue = product.Volume.CurrentMaxVolume;
        IsLegacyVolume = product.ProductType == ProductTypeFactory.AllProducts.DranoLorConverter;

        OnMetadataChangedAsync(new PlayerTrackMetadata());
    }

    /// <summary>
    /// Portable products with known ProductInfo are skipped. Otherwise followers are refreshed, or
    /// multiroom is initialised on first use. CanMultiroom needs at least two entries across all
    /// groups: one group of one gives 1 and false, two groups of one give 2 and true, and null
    /// groups give false.
    /// </summary>
    private async Task SetMultiroomFollowersAsync()
    {
        ProductType productType = ProductTypeFactory.GetByProductInfo(ProductInfo);

        if (ProductInfo != null && productType?.IsPortableProduct == true)
        {
            return;
        }

        if (MultiroomViewModel.IsInited == true)
        {
            await MultiroomViewModel.SetPossibleFollowersAsync();
        }
        else
        {
            await MultiroomViewModel.InitMultiroomAsync();
        }

        CanMultiroom = MultiroomViewModel?.MultiroomProductGroups?.SelectMany(x => x)?.Count() >= 2;
    }
    
    private void SetSupportsStandby()
    {
        // Only ever sets true; a portable product leaves the earlier value as it was.
        if (_productManager.SelectedProduct.IsPortableProduct == false)
        {
            SupportsStandby = true;
        }
    }

    private async Task SetHasMoreSourcesAsync()
    {
        await _sourcesController.SetSourcesAsync();
        // The flag is read after the await, so it reflects the sources just loaded.
        HasMoreSources = _sourcesController.HasMoreSources;
    }

    private void CheckIfHasMoreProducts()
    {
        // Counts products shown on the home page. Two or more give true, and a null product list
        // gives false.
        HasMoreProductsOnAccount = _productManager.AllProducts?.Count(x => x.CanBeShownOnHomePage) > 1;
    }

    private async void OnFollowersChanged(object sender, EventArgs e)
    {
        // Waits 200 ms before re-reading the multiroom state of the selected product.
        await Task.Delay(200);

        CheckMultiroom();
    }

    /// <summary>
    /// A drag in the list arrives as a Remove followed by an Add. For example, dragging from 4 to 1
    /// records the item at 4, then the Add at 1 sends MoveTrackAsync(id, 4, 1). An Add with no
    /// recorded item, and events of other actions including Move, send nothing.
    /// </summary>
    private async void OnTrackQueueChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action is NotifyCollectionChangedAction.Remove)
        {
            // Only the first removed item is recorded.
            _movePlayerQueueItem = e.OldItems[0] as PlayerTrackMetadata;
            _movePlayerQueueItemStartIndex = e.OldStartingIndex;
        }
        else if (e.Action is NotifyCollectionChangedAction.Add && _movePlayerQueueItem != null && _movePlayerQueueItemStartIndex != null && _trackQueue != null)
        {
            _logger.Debug(() => $"Item moved in queue, moved {_movePlayerQueueItem.PlayQueueItemId}/{_movePlayerQueueItem.TrackName} from position {_movePlayerQueueItemStartIndex.Value} to {e.NewStartingIndex}");
            await _playerManager.MoveTrackAsync(_movePlayerQueueItem.PlayQueueItemId, _movePlayerQueueItemStartIndex.Value, e.NewStartingIndex);
            
            _movePlayerQueueItem = null;
        }
    }

    private void OnVolumeSliderChanged(int volume)
    {
        // Sent as a during-slide adjustment, the origin used for throttled slider values.
        _playerManager.SendSetVolume(volume, VolumeAdjustmentOrigin.DuringSlide);
    }

    private void SetInitVolume()
    {
        SetVolume(_productManager.SelectedProduct.Volume.CurrentVolume);
    }

    private void OnVolumeChanged(object sender, VolumeEventArgs e)
    {
        // Product updates are ignored while the user drags, so the thumb does not jump under the
        // finger. When muted the slider shows 0, even if the current volume is 35.
        if (_volumeViewModel.IsSliding == false)
        {
            SetVolume(e.VolumeMuted ? 0 : e.Volume.Current);
        }
    }

    private void SetVolume(int volume)
    {
        _volumeViewModel.Value = volume;
    }

    private async void DisplaySettingsSheet()
    {
        // The sheet offers a single entry, which clears the queue.
        var model = new DarkSelectionSheetModel(new RelayCommand(ClearQueue), FeatureResources.ClearQueueText);
        await _sheetManager.DisplayDarkSelectionSheetAsync(model);
    }

    /// <summary>
    /// Clears the product's queue, stops playback, hides the queue and leaves the current page.
    /// </summary>
    private async void ClearQueue()
    {
        await _appManagers.ProductManager.SelectedProduct.PlayQueue.ClearQueueAsync();
        _appManagers.ProductManager.SelectedProduct.NewPlayback.Stop();
        QueueVisible = false;
        _navigationService.GoBack(1);
    }

    private async void OnPlaybackStateChanged(Core.Models.Playback.PlaybackState state)
    {
        // Within one second of a skip, the received state is replaced by whatever the stream holds
        // after a one-second wait. For example, a Paused state arriving 0.3 s after Next is
        // handled at about 1.3 s using the latest value.
        if (_lastSkipCalled.AddSeconds(1) > DateTime.Now)
        {
            await Task.Delay(1000);
            state = _playerManager.PlaybackStateBehavior.Value;
        }
        
        switch (state)
        {
            case Core.Models.Playback.PlaybackState.Playing:
            case Core.Models.Playback.PlaybackState.Buffering:
                Playing = true;
                // Playing gives another chance to set up multiroom when it was not yet possible.
                if (CanMultiroom == false)
                {
                    _ = BackgroundTask.RunNonBlocking(SetMultiroomFollowersAsync());
                }
                break;
            default:
                Playing = false;
                break;
        }
    }

    /// <summary>
    /// Order matters here. The source is read first, then the favourite flag, then live and CD
    /// adjustments to the metadata, and only then is TrackMetadata assigned and the tags refreshed.
    /// </summary>
    private async void OnMetadataChangedAsync(PlayerTrackMetadata metadata)
    {
        SourceType = _playerManager.SourceBehavior.Value.SourceType;
        SourceName = _playerManager.SourceBehavior.Value.SourceName;
        
        if (_favoritesManager.IsTrackFavorite(SourceType, metadata?.Id))
        {
            // The backing field is written so IsFavourite's setter does not call SetFavorite; the
            // property change is raised below instead.
            _isFavourite = true;            
        }
        else
        {
            _isFavourite = false;
        }
        
        RaisePropertyChanged(nameof(IsFavourite));

        if (metadata != null)
        {
            // On a live source with an organization but no artist, the organization fills the
            // artist when a track name exists, and the track name otherwise. For example, track
            // "News" with an empty artist gets the organization as its artist.
            if (string.IsNullOrEmpty(metadata.Organization) == false && string.IsNullOrEmpty(metadata.ArtistName) && SourceType?.IsLive() == true)
            {
                if (string.IsNullOrEmpty(metadata.TrackName) == false)
                {
                    metadata.ArtistName = metadata.Organization;
                }
                else
                {
                    metadata.TrackName = metadata.Organization;
                }
            }
            else if (SourceType == Core.Models.Playback.SourceType.CDQueue)
            {
                if (_cdItems == null)
                {
                    _cdItems = await GetCDItemsAsync();
                }

                // With no discs the method returns before TrackMetadata is assigned, so the shown
                // track does not change.
                if (!_cdItems.Any())
                {
                    return;
                }

                // The track number is shown as "Track n"; a missing number is shown as 1.
                metadata.ArtistName = $"{FeatureResources.GeneralTrack} {metadata?.TrackNumber ?? 1}";
                // The disc is matched by the digits in the track name against the cell names. For
                // example "CD 3" gives "3". When no cell name contains those digits, no cell is
                // updated. Names like "10" also contain "1", so the first match in name order wins.
                string cdNumber = new ((metadata.TrackName ?? string.Empty).Where(char.IsDigit).ToArray());
                CDItemCellViewModel cdItem = _cdItems.FirstOrDefault(cd => cd.Name.Contains(cdNumber));
                if (cdItem != null) cdItem.TrackId = metadata.ArtistName;

                // Switching is done only when the matched disc differs from the current one: every
                // cell is reset, the match is activated, its parent command runs with the cell,
                // and the match becomes current.
                if (cdItem != null && cdItem.DiscId != _currentCd?.DiscId)
                {
                    _cdItems.ForEach(cd =>
                    {
                        cd.IsActive = false;
                        cd.UpdatedFromProduct = false;
                    });

                    cdItem.IsActive = true;
                    cdItem.UpdatedFromProduct = true;
                    cdItem.ParentCommand?.TryExecute(cdItem);
                    _currentCd = cdItem;
                }
            }
        }

        // Assigned through the setter so the comparison, progress reset and queue-support update
        // apply.
        TrackMetadata = metadata;
        SetTidalQualityTags();
    }

    private void OnPlayerQueueChanged(List<PlayerTrackMetadata> queue)
    {
        SetTrackQueue(queue);

        // A visible queue is hidden when it becomes empty; this never makes it visible.
        if (QueueVisible)
        {
            QueueVisible = TrackQueue?.Count > 0;
        }

        RaisePropertyChanged(nameof(EnableNextCommand));
        RaisePropertyChanged(nameof(EnablePrevCommand));
        SetTidalQualityTags();
    }

    private void OnCurrentTrackIdChanged(string trackId)
    {
        SetCurrentTrackId(trackId);
    }

    private void OnCurrentIndexChanged(int? index)
    {
        // A null index is treated as the first track.
        SetCurrentTrackIndex(index ?? 0);
    }

    private void OnQueueStateChanged((bool repeat, bool shuffle) state)
    {
        // The tuple carries repeat first and shuffle second.
        Shuffle = state.shuffle;
        Repeat = state.repeat;
    }

    private void OnProgressChanged(int progress)
    {
        _progressViewModel.CurrentProgress = progress;
    }

    private async void OnSourceChangedAsync(Core.Models.Product.Source.Source e)
    {
        var product = _productManager.SelectedProduct;
        
        if (product is MozartProduct speaker)
        {
            // The adapter check runs only when the speaker's item number equals the listed value
            // or the feature flag forces it. The connection state is then stored in the speaker's
            // device cloud configuration before the source is refreshed.
            if (speaker.ProductInfo.ItemNumber.Equals("1454530") || _featureFlagManager.ClassicsAdapterSupportForceEnabled())
            {
                bool isClassicsAdapterConnected = await speaker.Sources.IsClassicsAdapterConnectedAsync();
                DeviceCloudConfiguration dcc = speaker.ProductInfo.GetDeviceCloudConfigurationOrDefault();
                dcc.IsClassicsAdapterConnected = isClassicsAdapterConnected;
                speaker.ProductInfo.UpdateDeviceCloudConfiguration(dcc);
            }
        }
        
        UpdateSource();
    }
    
    private void SetInitialInformation()
    {
        // SetQueue also updates SourceType, which the later steps read.
        SetQueue();
        UpdateSpeakersPlaying(_productManager.SelectedProduct);
        UpdateSource();
        SetTrackInfo();
        CheckMultiroom();

        // Not awaited; queue settings come back through the queue-state stream.
        _ = BackgroundTask.RunNonBlocking(_playerManager.ForceQueueSettingsCall());
    }

    private void UpdateSpeakersPlaying(IProduct product)
    {
        if (product != null)
        {
            ProductInfo = product.ProductInfo;
        }
    }

    private void SetTrackInfo()
    {
        UpdateQueueSupport();
        _progressViewModel.CurrentProgress = 0;
    }

    /// <summary>
    /// Derives every source-dependent flag from the current source and its capabilities. Play/pause
    /// needs a controllable source. Seeking needs a Deezer/Tidal/DLNA source or a portable product
    /// with an external media session. Tags appear only for Tidal, and the CD changer appears only
    /// for CD queues.
    /// </summary>
    private void UpdateSource()
    {
        SourceType = _playerManager.SourceBehavior.Value.SourceType;
        _sourceCapabilities = _playerManager.CapabilitiesBehavior.Value;

        SupportsFavourite = _sourceCapabilities?.CanFavorite ?? false;

        IsPlayPause = _sourceCapabilities != null && _sourceCapabilities.PlayerControlState == PlayerControlState.Controllable;

        _progressViewModel.IsLive = SourceType?.IsLive() == true;
        _progressViewModel.IsSeekable = (SourceType?.IsDeezerOrTidalOrDlna() == true) || (_productManager.SelectedProduct is IPortableProduct && MediaManagerSession.Instance.Type == MediaSessionType.External);
        _progressViewModel.HasTags = SourceType?.IsTidal() == true;
        HasCDChanger = SourceType == Core.Models.Playback.SourceType.CDQueue;
        UpdateQueueSupport();
    }

    private void SetTidalQualityTags()
    {
        SourceType = _playerManager.SourceBehavior.Value.SourceType;

        // Non-Tidal sources leave the tags untouched here.
        if (SourceType?.IsTidal() == true)
        {
            _progressViewModel.HasTags = true;

            // The tag list is rebuilt on the main thread, where bound collections are changed.
            UiContext.InvokeOnMainThread(() =>
            {
                ProgressViewModel.TagsViewModel.Tags.Clear();

                if (TrackMetadata != null)
                {
                    ProgressViewModel.TagsViewModel.AddAudioQualityTag(TrackMetadata.BestAudioQualityTag, TagStyleTypesEnum.Standard, false, TrackMetadata.BitDepth, TrackMetadata.SampleRate, TrackMetadata.Encoding);

                    if (TrackMetadata.IsExplicit)
                    {
                        ProgressViewModel.TagsViewModel.AddExplicitTag();
                    }
                }
            });
        }
    }

    private void UpdateQueueSupport()
    {
        // Portable products support the queue for Tidal whenever their play queue is a real
        // manager. Otherwise a Deezer/Tidal/DLNA source needs a queue id or product support for
        // BnR. For example, a non-portable Tidal product with an empty queue id and no BnR gets
        // false.
        if (_productManager.SelectedProduct.IsPortableProduct && SourceType?.IsTidal() == true && _productManager.SelectedProduct.PlayQueue is not UnavailablePlayQueueManager)
        {
            SupportsQueue = true;
        }
        else
        {
            SupportsQueue = SourceType?.IsDeezerOrTidalOrDlna() == true && (!string.IsNullOrEmpty(TrackMetadata?.QueueId) || _productManager.SelectedProduct.ProductType.Capabilities.BnrCapabilities.SupportsBnr);
        }
    }

    private void Next()
    {
        // Progress is reset and the skip time stamped before the command is sent, so late playback
        // states from the old track are held back.
        EnsureProgressReset();
        _playerManager.SendNext();
    }

    private void Prev()
    {
        EnsureProgressReset();
        _playerManager.SendPrevious();
    }

    private void PrevOrReplay()
    {
        EnsureProgressReset();
        _playerManager.SendPreviousOrReplay();
    }

    private void EnsureProgressReset()
    {
        _lastSkipCalled = DateTime.Now;
        _progressViewModel.CurrentProgress = 0;
    }

    private void PlayPauseStop()
    {
        // Mozart-capable products always get play/pause; others get play/stop when the source is
        // not controllable.
        if (IsPlayPause || _productManager.SelectedProduct?.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true)
        {
            _playerManager.SendPlayPause();
        }
        else
        {
            _playerManager.SendPlayStop();
        }
    }

    private void SetCurrentTrackIndex(int index)
    {
        CurrentTrackIndex = index;
        RaisePropertyChanged(nameof(EnableNextCommand));
        RaisePropertyChanged(nameof(EnablePrevCommand));
        // IsPlaying marks change only when the queue is supported. Index 2 marks the third item
        // and clears the rest, and an index outside the queue clears them all.
        if (TrackQueue != null && SupportsQueue)
        {
            int i = 0;
            TrackQueue.ForEach(x => x.IsPlaying = i++ == index);
        }
    }

    private void SetCurrentTrackId(string id)
    {
        // Matches on PlayQueueItemId. With no match every mark is cleared and the index is kept,
        // and with several matches the last one sets the index.
        if (TrackQueue != null)
        {
            int i = 0;
            TrackQueue.ForEach(track =>
            {
                track.IsPlaying = track.PlayQueueItemId == id;
                if (track.IsPlaying)
                {
                    CurrentTrackIndex = i;
                }

                i++;
            });
        }
    }

    private void SetQueue()
    {
        SourceType = _playerManager.SourceBehavior.Value.SourceType;

        // Only Deezer/Tidal/DLNA and CD sources load a queue; other sources leave the current
        // queue untouched.
        if (SourceType?.IsDeezerOrTidalOrDlna() == true)
        {
            SetTrackQueue(_playerManager.TrackQueueBehavior.Value);
        }
        else if (SourceType == Core.Models.Playback.SourceType.CD)
        {
            SetTrackQueue(_playerManager.TrackQueueBehavior.Value);
        }
    }

    private void OnRepeat()
    {
        _playerManager.ToggleRepeatAll();
    }

    private void OnShuffle()
    {
        _playerManager.ToggleShuffle();
    }

    private void OnSeekManualChanged(int position)
    {
        // Seeking needs the current queue item id, so it is skipped without metadata.
        if (TrackMetadata != null)
        {
            _playerManager.SendSeek(position, TrackMetadata.PlayQueueItemId);
        }
    }

    private void OpenMultiRoom()
    {
        if (CanMultiroom)
        {
            _multiroomViewModel.Visible = !_multiroomViewModel.Visible;
            // Closing the panel re-reads the multiroom state, which may have changed inside it.
            if (!_multiroomViewModel.Visible)
            {
                CheckMultiroom();
            }
        }
    }

    private void CheckMultiroom()
    {
        // Portable products never offer multiroom.
        if (_productManager.SelectedProduct?.ProductType?.IsPortableProduct == true)
        {
            CanMultiroom = false;
            IsMultiroom = false;
            return;
        }

        // When the capability is off, CanMultiroom and IsMultiroom keep their earlier values.
        if (_playerManager.CapabilitiesBehavior.Value.CanMultiroom)
        {
            CanMultiroom = true;
            // Counts as multiroom when the product leads followers or follows another product.
            IsMultiroom = _productManager.SelectedProduct?.Multiroom.HasFollowers == true || _productManager.SelectedProduct?.Multiroom.IsFollower == true;
        }
    }

    private bool CanBeSelected(IProduct product)
    {
        return product.ProductType.Capabilities.DranoLorCapabilities.IsContentAware(product.ProductInfo);
    }

    private void SetTrackQueue(List<PlayerTrackMetadata> tracks)
    {
        // The handler is moved from the old collection to the new one so drag moves keep being
        // reported. A null list leaves no queue and no handler.
        if (_trackQueue != null)
        {
            _trackQueue.CollectionChanged -= OnTrackQueueChanged;
        }

        TrackQueue = tracks?.ToObservableCollection();

        if (_trackQueue != null)
        {
            _trackQueue.CollectionChanged += OnTrackQueueChanged;
        }
    }

    private async void SetFavorite()
    {
        // Does nothing without a current track, and the toggled value is then not sent.
        if (TrackMetadata != null)
        {
            if (_isFavourite)
            {
                await _favoritesManager.AddToFavoritesAsync(SourceType, TrackMetadata.Id);
            }
            else
            {
                await _favoritesManager.RemoveFromFavoritesAsync(SourceType, TrackMetadata.Id);
            }
        }
    }

    private async void OnStandby()
    {
        var standbyResult = await _productManager.SelectedProduct.Power.EnterStandbyAsync();
        
        // Followers are put into standby only after the selected product confirms standby.
        if (standbyResult)
        {
            foreach (GroupedActionCellsViewModel groupVM in _multiroomViewModel.MultiroomProductGroups)
            {
                foreach (PlayerMultiroomActionCellViewModel productVM in groupVM)
                {
                    if (productVM.State == MultiroomState.IsFollower)
                    {
                        //we don't want to await the follower since the PlayerStream RI on mozart products doesn't turn off
                        //and we would not get a result back and be stuck in our loop.
                        _ = BackgroundTask.RunNonBlocking(productVM.Product.Power.EnterStandbyAsync());
                    }
                }
            }
        }
    }

    private void OnLegacyVolumeUp()
    {
        _productManager.SelectedProduct.Volume.SendLegacyVolumeUp();
    }

    private void OnLegacyVolumeDown()
    {
        _productManager.SelectedProduct.Volume.SendLegacyVolumeDown();
    }

    private async void OpenCDChangerSheet()
    {
        // The disc list is loaded once; with no discs the sheet is not shown.
        if (_cdItems == null)
        {
            _cdItems = await GetCDItemsAsync();
        }

        if (!_cdItems.Any())
        {
            return;
        }

        var model = new CDChangerSheetModel(_cdItems);
        var activeContent = await _productManager.SelectedProduct.ContentTrigger.GetActiveContentAsync();

        // The active content id is used when the product reports one; otherwise the first disc is
        // used.
        string cdId = activeContent?.Id ?? _cdItems.First().DiscId;
        CDItemCellViewModel matching = _cdItems.FirstOrDefault(cd => cd.DiscId == cdId);
        if (matching is not null)
        {
            // The matched disc shows the current track number, or 1 when it is unknown.
            matching.TrackId = $"{FeatureResources.GeneralTrack} {_trackMetadata?.TrackNumber ?? 1}";
            matching.IsActive = true;
            _currentCd = matching;
        }

        await _sheetManager.DisplayCDChangerSheetAsync(model);
    }

    /// <summary>
    /// Asks the product for content under the CD prefix and keeps only keys that parse as absolute
    /// URIs. Each disc is named with the touch-panel resource text and the key's last path segment,
    /// so a key ending in 3 becomes that text followed by 3. Sorting is by name as text, so a name
    /// ending in 10 comes before one ending in 2.
    /// </summary>
    private async Task<ObservableCollection<CDItemCellViewModel>> GetCDItemsAsync()
    {
        return new ObservableCollection<CDItemCellViewModel>(
            (await _productManager.SelectedProduct.ContentTrigger.GetContentAsync("classicsAdapter://CD/"))
            .Select(d => Uri.TryCreate(d.Key, UriKind.Absolute, out var uri) ? (uri, d.Value) : (null, d.Value))
            .Where(d => d.uri is not null)
            .Select(d =>
            {
                string val_number = d.uri.Segments.LastOrDefault();
                return new CDItemCellViewModel(FeatureResources.ProductControlGesturesComponentTouchPanel + " " + val_number, d.Value, false, new RelayCommand<CDItemCellViewModel>(OnDiscSelected));
            })
            .OrderBy(x => x.Name)
            .ToList()
        );
    }

    private async void OnDiscSelected(CDItemCellViewModel model)
    {
        // The active marks change only when the product accepts the disc.
        if (await _productManager.SelectedProduct.ContentTrigger.TriggerContentAsync(model.DiscId))
        {
            _cdItems?.ForEach(x => x.IsActive = model.DiscId == x.DiscId);
        }
    }

    /// <summary>
    /// Opens the select source sheet.
    /// </summary>
    private async void OpenSourceSelect()
    {
        // Nothing opens when both source lists are null, and each group is added only when its
        // list has entries.
        if (_sourcesController.TVSources != null || _sourcesController.MusicSources != null)
        {
            List<SelectableCellGroupViewModel> groups = new List<SelectableCellGroupViewModel>();

            if (_sourcesController.TVSources != null && _sourcesController.TVSources.Count() > 0)
            {
                groups.Add(new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(_sourcesController.TVSources), FeatureResources.RemoteListOptionTv));
            }

            if (_sourcesController.MusicSources != null && _sourcesController.MusicSources.Count() > 0)
            {
                groups.Add(new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(_sourcesController.MusicSources), FeatureResources.RemoteListOptionMusic));
            }

            var model = new HeroListSheetModel(FeatureResources.RemoteControlLabelSource, null, null, groups, null);
            var selectedCell = await _sheetManager.DisplayHeroListSheetAsync(model);

            if (selectedCell != null)
            {
                var selectedProduct = _productManager.SelectedProduct;

                // A cell holds either a Source object or a source id string, and each is sent in
                // its own way.
                if (selectedCell.IdentificationObject is Core.Models.Product.Source.Source source)
                {
                    await _productManager.SelectedProduct.Sources.SetSourceAsync(source);
                }
                else if(selectedCell.IdentificationObject is string sourceId)
                {
                    // With the combined music source, the Music cell opens the selected provider.
                    // Any other provider falls through to the cell's own source id.
                    if (_featureFlagManager.CombinedMusicSourceEnabled() && selectedCell.CellText == FeatureResources.HomeTabMusic)
                    {
                        switch (_musicManager.SelectedMusicProvider)
                        {
                            case MusicProviderTypesEnum.Tidal:
                                await selectedProduct.Sources.SetSourceAsync("tidal", true);
                                return;
                            case MusicProviderTypesEnum.Deezer:
                                await selectedProduct.Sources.SetSourceAsync("deezer", true);
                                return;
                        }
                    }

                    await _productManager.SelectedProduct.Sources.SetSourceAsync(sourceId);
                }
            }
        }
    }
}
