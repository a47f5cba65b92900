/*
 * Keeps a player screen's title, subtitle, speaker name, mute flag, playback state, source type
 * and capabilities in step with the player and product managers. On load it subscribes to three
 * player streams and four manager events, and each of them routes to UpdatePlayerModel, which
 * reads the full current state again rather than using the event's payload. That refresh sets
 * CurrentTrackViewModel first, because the USB rewrite, the OnUpdatePlayerModel hook and the title
 * and subtitle step all read it. Unload disposes the stream subscriptions, detaches the events and
 * resets the displayed text and state, so each load has to be matched by an unload.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.Product.Sound;
using OneApp.PageModels.Base;
using OneApp.Strings;
using OneApp.Interfaces;
using OneApp.Dratedex.Helpers;
using System.Linq;

namespace OneApp.PageModels.Media;

public abstract class BasicPlayerViewModel : PageViewModelBase
{
    /// <summary>
    /// Holds the disposables returned by the stream subscriptions made in OnLoadAsync;
    /// OnUnloadAsync disposes and clears them so that a later load starts from an empty list.
    /// </summary>
    private readonly List<IDisposable> _observerbles = [];
    /// <summary>
    /// The managers are held as Lazy values and are only resolved the first time one of the
    /// protected accessors below is read.
    /// </summary>
    private readonly Lazy<IPlayerManager> _playerManager;
    private readonly Lazy<IProductManager> _productManager;
    private readonly Lazy<IProductsState> _productState;
    private readonly Lazy<IAppManagers> _appManagers;
    private readonly Lazy<ISheetManager> _sheetManager;

    private bool _speakerVolumeMuted;
    private string _title = string.Empty;
    private OneApp.Core.Models.Playback.SourceType _sourceType;
    private OneApp.SharedPlatforms.Capabilities.SourceCapabilities.SourceCapabilitiesBase _capabilities;

    private string _subtitle = string.Empty;
    private OneApp.Core.Models.Product.ProductInfo _productInfo;

    private string _speakerName = string.Empty;

    private PlaybackState _currentState = PlaybackState.Unknown;

    /// <summary>
    /// Only when this is true does OnLoadAsync subscribe to anything or do the first refresh; when
    /// it is false the page shows its initial values until a derived class calls
    /// RefreshPlayerModel.
    /// </summary>
    public bool AvoidObservablesForDeveloper { get; set; } = true;

    protected BasicPlayerViewModel(Lazy<IPlayerManager> playerManager, Lazy<IProductManager> productManager, Lazy<IProductsState> productState, Lazy<ISheetManager> sheetManager, Lazy<IAppManagers> appManagers)
    {
        _playerManager = playerManager;
        _productManager = productManager;
        _productState = productState;
        _appManagers = appManagers;
        _sheetManager = sheetManager;

        PlayPauseCommand = new RelayCommand(PlayPause);
        PlayStopCommand = new RelayCommand(PlayStop);
        PrevCommand = new RelayCommand(Previous);
        NextCommand = new RelayCommand(Next);
        MuteCommand = new RelayCommand(Mute);
        OpenMultiRoomCommand = new RelayCommand(OpenMultiRoom);
    }

    public event EventHandler SeekDataChanged;

    public RelayCommand PlayPauseCommand { get; }
    public RelayCommand PrevCommand { get; }
    public RelayCommand NextCommand { get; }
    public RelayCommand PlayStopCommand { get; }
    public RelayCommand MuteCommand { get; }
    public RelayCommand OpenMultiRoomCommand { get; }

    public string Title
    {
        get { return _title; }
        // A null value is stored as an empty string, so Title never returns null and its
        // comparison in HasMetaDataChanged stays well defined.
        set { Set(ref _title, value ?? string.Empty, nameof(Title)); }
    }

    public string Subtitle
    {
        get { return _subtitle ?? string.Empty; }
        set { Set(ref _subtitle, value, nameof(Subtitle)); }
    }

    public string SpeakerName
    {
        get { return _speakerName; }
        private set { Set(ref _speakerName, value ?? string.Empty, nameof(SpeakerName)); }
    }

    /// <summary>
    /// Indicates whether the current speaker volume is muted or not.
    /// </summary>
    public bool SpeakerVolumeMuted
    {
        get { return _speakerVolumeMuted; }
        set { Set(ref _speakerVolumeMuted, value, nameof(SpeakerVolumeMuted)); }
    }

    public PlaybackState CurrentState
    {
        get { return _currentState; }
        set { Set(ref _currentState, value, nameof(CurrentState)); }
    }

    public OneApp.SharedPlatforms.Capabilities.SourceCapabilities.SourceCapabilitiesBase Capabilities
    {
        get { return _capabilities; }
        set => Set(ref _capabilities, value, nameof(Capabilities));
    }

    public SourceType SourceType
    {
        get { return _sourceType; }
        set => Set(ref _sourceType, value, nameof(SourceType));
    }

    public OneApp.Core.Models.Product.ProductInfo ProductInfo
    {
        get { return _productInfo; }
        private set => Set(ref _productInfo, value, nameof(ProductInfo));
    }

	protected IPlayerManager PlayerManager => _playerManager.Value;

    protected ISheetManager SheetManager => _sheetManager.Value;

    protected IProductManager ProductManager => _productManager.Value;

    protected IProductsState ProductsState => _productState.Value;

    protected PlayerTrackMetadata CurrentTrackViewModel { get; private set; }

    /// <summary>
    /// Subscribes first and then refreshes once, so the page shows the managers' current values at
    /// once instead of waiting for the next event.
    /// </summary>
    protected override Task OnLoadAsync()
    {
        if (AvoidObservablesForDeveloper)
        {
            _observerbles.Add(PlayerManager.MetadataBehavior.Subscribe(OnMetadataChanged));
            _observerbles.Add(PlayerManager.PlaybackStateBehavior.Subscribe(OnPlaybackStateChanged));
            _observerbles.Add(PlayerManager.SourceBehavior.Subscribe(OnSourceChanged));

            PlayerManager.ReachabilityChanged += OnReachabilityChanged;
            ProductsState.CurrentProductManagerStateChanged += OnCurrentProductStateChanged;
            ProductManager.SelectedProductNameChanged += OnCurrentProductNameChanged;
            PlayerManager.VolumeChanged += OnVolumeChanged;

            UpdatePlayerModel();
        }

        return base.OnLoadAsync();
    }

    /// <summary>
    /// Unsubscribing runs even when AvoidObservablesForDeveloper was false; removing a handler that
    /// was never added is a no-op for C# events, and the subscription list is then empty.
    /// </summary>
    protected override Task OnUnloadAsync()
    {
        foreach (var observer in _observerbles)
        {
            observer.Dispose();
        }

        _observerbles.Clear();

        PlayerManager.ReachabilityChanged -= OnReachabilityChanged;
        ProductsState.CurrentProductManagerStateChanged -= OnCurrentProductStateChanged;
        ProductManager.SelectedProductNameChanged -= OnCurrentProductNameChanged;
        PlayerManager.VolumeChanged -= OnVolumeChanged;

        // Clearing Title and Subtitle means the next load's HasMetaDataChanged compares against
        // empty strings, so the text is picked again.
        Title = string.Empty;
        Subtitle = string.Empty;
        CurrentState = PlaybackState.Stopped;

        return base.OnUnloadAsync();
    }

    protected void RefreshPlayerModel()
    {
        UpdatePlayerModel();
    }

    /// <summary>
    /// Hook for derived classes; it runs after all player fields are refreshed but before the title
    /// and subtitle are picked.
    /// </summary>
    protected virtual void OnUpdatePlayerModel() { }

    protected virtual void AssignMetaInfo()
    {
        SetFilteredMetaData();
    }

    protected virtual void OnVolumeChanged(object sender, VolumeEventArgs eargArgs)
    {
        SpeakerVolumeMuted = eargArgs.VolumeMuted;
    }

    /// <summary>
    /// Builds the speaker label from the selected product's friendly name, adding the follower
    /// count when the product leads a multiroom group: "Kitchen" with two followers gives "Kitchen
    /// + 2". With no selected product or no friendly name it returns an empty string.
    /// </summary>
    protected string SetSpeakerTitle()
    {
        var selectedProduct = ProductManager.SelectedProduct;
        var speakerName = selectedProduct?.FriendlyName;

        if (speakerName != null)
        {
            var speakersInGroupText = speakerName;
            // If Followers is null the null-conditional yields null, the property pattern fails,
            // and the plain name is kept.
            if (selectedProduct.Multiroom.Followers?.Count() is { } followerCount && followerCount > 0)
            {
                speakersInGroupText = $"{speakersInGroupText} + {followerCount}";
            }

            return speakersInGroupText;
        }

        return string.Empty;
    }

    /// <summary>
    /// Every state source is read directly from the managers, so calling this from any handler, in
    /// any order, gives the same result for the same manager state.
    /// </summary>
    private void UpdatePlayerModel()
    {
        CurrentTrackViewModel = PlayerManager.MetadataBehavior.Value;
        ProductInfo = ProductManager.SelectedProduct?.ProductInfo;
        CurrentState = PlayerManager.PlaybackStateBehavior.Value;
        Capabilities = PlayerManager.CapabilitiesBehavior.Value;

        SpeakerVolumeMuted = PlayerManager.VolumeMuted;
        SpeakerName = SetSpeakerTitle();
        SourceType = PlayerManager.SourceBehavior.Value.SourceType;

        // For USB storage, slashes in the track name become spaces, so "Album/Song" is shown as
        // "Album Song", and the artist line is replaced with the general track label followed by
        // the track number.
        if (SourceType == SourceType.BulkStorageUsb)
        {
            if (CurrentTrackViewModel?.TrackName is not null)
            {
                CurrentTrackViewModel.TrackName = CurrentTrackViewModel.TrackName.Replace("/", " ");
                if (ProductManager?.SelectedProduct?.Playback.GetMetadata() is INumerableTrackMetadata namedTrack)
                {
                    CurrentTrackViewModel ??= new PlayerTrackMetadata { TrackNumber = namedTrack?.TrackNumber != 255 ? namedTrack.TrackNumber : 1 };
                    CurrentTrackViewModel.ArtistName = $"{FeatureResources.GeneralTrack} {CurrentTrackViewModel.TrackNumber}";
                }
            }
        }

        // The control state comes from the source type alone, and it is written onto the
        // capabilities object just read from the player manager.
        Capabilities.PlayerControlState = SourceType.GetPlayerControlState();

        OnUpdatePlayerModel();
        AssignMetaInfo();
    }

    private void OnCurrentProductStateChanged(object sender, ProductManagerState state)
    {
        UpdatePlayerModel();
    }

    private void OnCurrentProductNameChanged(object sender, EventArg<IProduct> e)
    {
        UpdatePlayerModel();
    }

    private void OnReachabilityChanged(object sender, EventArgs e)
    {
        UpdatePlayerModel();
    }

    private void OnMetadataChanged(PlayerTrackMetadata metadata)
    {
        UpdatePlayerModel();
    }

    private void OnPlaybackStateChanged(PlaybackState state)
    {
        UpdatePlayerModel();
    }

    private void OnSourceChanged(Source source)
    {
        UpdatePlayerModel();
    }

    /// <summary>
    /// Title gets the string the picker prefers and Subtitle the other one, from the track name and
    /// artist name; a missing track supplies empty strings for both.
    /// </summary>
    private void SetFilteredMetaData()
    {
        if (HasMetaDataChanged())
        {
            var primary = CurrentTrackViewModel?.TrackName ?? string.Empty;
            var alternative = CurrentTrackViewModel?.ArtistName ?? string.Empty;

            Title = StringPicker.TryGetPrimaryString(primary, alternative);
            Subtitle = StringPicker.GetAlternativeString(primary, alternative);
        }
    }

    private bool HasMetaDataChanged()
    {
        // Compares the stored text with the raw track and artist names; with no track the names
        // are null, which never equals the non-null Title, so the picker runs on every refresh in
        // that case.
        return Title != CurrentTrackViewModel?.TrackName || Subtitle != CurrentTrackViewModel?.ArtistName;
    }

    /// <summary>
    /// Each command handler only forwards to the player manager or sheet manager; the resulting
    /// state comes back through the subscribed streams and events.
    /// </summary>
    private void PlayPause()
    {
        PlayerManager.SendPlayPause();
    }

    private void PlayStop()
    {
        PlayerManager.SendPlayStop();
    }

    private void Next()
    {
        PlayerManager.SendNext();
    }

    private void Mute()
    {
        PlayerManager.SendMuteVolume();
    }

    private void Previous()
    {
        PlayerManager.SendPrevious();
    }

    private void OpenMultiRoom()
    {
        SheetManager.DisplayMultiroomSheet();
    }
}
