/*
 * Supplies player state to controls shown outside the app, such as the lock screen. Enabled comes
 * from session storage or from a messenger message, and each time it turns on the speaker volume
 * is copied from the player. Between load and unload it tracks seek changes and product state
 * changes. AssignMetaInfo refreshes title, subtitle and cover only when they differ from the
 * current track, then recomputes seek data. Hosts listen to three events: metadata changed (with a
 * flag for a cover change), seek data changed, and no reachable product.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Threading.Tasks;
using OneApp.Application.Interfaces;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Product.Playback;
using OneApp.Interfaces;
using OneApp.Utilities.Messaging;
using OneApp.ViewModels.Media;
using System.Collections.Generic;
using OneApp.Dratedex.Helpers;
using OneApp.Core.Models.Product.Sound;
using OneApp.ViewModels;

namespace OneApp.PageModels.Media;

public class PlayerOutsideAppViewModel : IntermediatePlayerViewModel
{
    private readonly Lazy<ISessionStorage> _sessionStorage;
    private string _coverUrl;
    private bool _hasMetaData;
    private int _duration;
    private int _seekPosition;
    private bool _enabled;

    public PlayerOutsideAppViewModel(
        Lazy<IPlayerManager> playerManager,
        Lazy<IProductManager> productManager,
        Lazy<IProductsState> productState,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<ISessionStorage> sessionStorage,
        Lazy<ISheetManager> sheetManager,
        Lazy<IAppManagers> appManagers) : base(playerManager, productManager, productState, appManagers, sheetManager)
    {
        _sessionStorage = sessionStorage;
        // Subscribed in the constructor rather than in OnLoadAsync, so Enabled also follows
        // messages while the view is unloaded.
        tinyMessengerHub.Subscribe<LockScreenEnabledOrDisabledMessage>(OnEnabledMessage);

        // Read once at construction, so later capability changes are not reflected here.
        Capabilities = PlayerManager.CapabilitiesBehavior.Value;

        // Volume from hardware buttons is tagged as Physical origin when sent to the player.
        SetVolumeFromHardwareButtonCommand = new RelayCommand<int>((int volume) =>
        {
            PlayerManager.SendSetVolume(volume, VolumeAdjustmentOrigin.Physical);
        });
    }

    /// <summary>
    /// The argument is true only when the cover URL differs from its previous value.
    /// </summary>
    public event EventHandler<bool> MetaInfoChanged;

    public event EventHandler SeekDataChanged;

    public event EventHandler CannotConnectToAProductChanged;

    public RelayCommand<int> SetVolumeFromHardwareButtonCommand { get; }

    public bool HasMetaData
    {
        get => _hasMetaData;
        private set => Set(ref _hasMetaData, value);
    }

    public string CoverUrl
    {
        get => _coverUrl;
        private set => Set(ref _coverUrl, value);
    }

    public int Duration
    {
        get => _duration;
        private set => Set(ref _duration, value);
    }

    public int SeekPosition
    {
        get => _seekPosition;
        private set => Set(ref _seekPosition, value);
    }

    public bool Enabled
    {
        get => _enabled;
        private set => Set(ref _enabled, value);
    }

    private ISessionStorage SessionStorage => _sessionStorage.Value;

    public void LoadIsLockscreenEnabled()
    {
        Enabled = SessionStorage.GetLockScreenControlsEnabled();
        if (Enabled)
        {
            // Volume is synced only when the controls are enabled, so a disabled state keeps
            // whatever SpeakerVolume held before.
            SpeakerVolume = PlayerManager.Volume;
        }
    }

    protected override async Task OnLoadAsync()
    {
        // Paired with the removals in OnUnloadAsync; both handlers are attached only between load
        // and unload.
        PlayerManager.SeekChanged += OnSeekPositionChanged;
        ProductsState.CurrentProductManagerStateChanged += OnCurrentProductStateChanged;

        await base.OnLoadAsync();
    }
    protected override Task OnUnloadAsync()
    {
        PlayerManager.SeekChanged -= OnSeekPositionChanged;
        ProductsState.CurrentProductManagerStateChanged -= OnCurrentProductStateChanged;

        return base.OnUnloadAsync();
    }

    protected override void AssignMetaInfo()
    {
        // Metadata is shown only with a current track and a selected product that can be reached;
        // otherwise existing values are left as they are.
        HasMetaData = CanSetMetaData();
        if (HasMetaData)
        {
            SetFilteredMetaData();
            SetSeekData();
        }
    }

    private void OnSeekPositionChanged(object sender, int seekPosition)
    {
        SeekPosition = seekPosition;
        SeekDataChanged?.Invoke(this, null);
    }

    private bool CanSetMetaData()
    {
        return CurrentTrackViewModel != null && PlayerManager.HasSelectedProduct && PlayerManager.IsProductReachable;
    }

    private void SetFilteredMetaData()
    {
        // Skips the update, and so the MetaInfoChanged event, while the shown values still match
        // the current track.
        if (!HasMetaDataChanged())
        {
            return;
        }

        SetUnfilteredMetaData();
    }

    private void SetUnfilteredMetaData()
    {
        try
        {

            string track = CurrentTrackViewModel?.TrackName;
            string artist = CurrentTrackViewModel?.ArtistName;

            // Title and subtitle are both picked from the track and artist names, which is why the
            // change checks accept either name in either field.
            Title = StringPicker.TryGetPrimaryString(track, artist);
            Subtitle = StringPicker.GetAlternativeString(track, artist);
            CurrentState = PlayerManager.PlaybackStateBehavior.Value;

            var oldValue = CoverUrl;

            // When both cover URLs are empty the previous cover is kept, and coverHasChanged comes
            // out false.
            if (!string.IsNullOrEmpty(CurrentTrackViewModel?.CoverLargeImageUrl) ||
                !string.IsNullOrEmpty(CurrentTrackViewModel?.CoverImageUrl))
            {
                CoverUrl = StringPicker.TryGetPrimaryString(
                    CurrentTrackViewModel.CoverLargeImageUrl,
                    CurrentTrackViewModel.CoverImageUrl);
            }

            var coverHasChanged = oldValue != CoverUrl;
            MetaInfoChanged?.Invoke(this, coverHasChanged);
        }
        catch (Exception e)
        {
            // Logged and rethrown, so callers still see the failure.
            Console.WriteLine(e);
            throw;
        }
    }

    private void SetSeekData()
    {
        // Reset first so that missing metadata, a duration of zero or less, or a negative position
        // all leave both values at 0. For example, a duration of 0 with position 40 gives 0 and 0,
        // and the event is still raised.
        SeekPosition = 0;
        Duration = 0;

        if (PlayerManager != null)
        {
            PlayerTrackMetadata meta = PlayerManager.MetadataBehavior?.Value;
            int position = PlayerManager.ProgressBehavior?.Value ?? 0;
            if (meta != null)
            {
                if (meta.Duration > 0 && position >= 0)
                {
                    // Applied only after the check above has confirmed a positive duration.
                    Duration = meta.Duration.GetValueOrDefault();
                    SeekPosition = position;
                }
            }
        }

        SeekDataChanged?.Invoke(this, null);
    }

    private void OnCurrentProductStateChanged(object sender, ProductManagerState state)
    {
        if (CannotConnectToProduct())
        {
            CannotConnectToAProductChanged?.Invoke(this, EventArgs.Empty);
            return;
        }

        // Bypasses the change check, so MetaInfoChanged fires on every product state change that
        // still has a reachable product.
        RefreshPlayerModel();
        SetUnfilteredMetaData();
    }

    private bool CannotConnectToProduct()
    {
        var state = ProductsState.CurrentState;
        // These four states count as having no connected product; any other state refreshes the
        // player model.
        return state == ProductManagerState.ProductSelected ||
               state == ProductManagerState.NotSelected ||
               state == ProductManagerState.ScanningForChromecast ||
               state == ProductManagerState.SelectingProduct;
    }

    private bool HasMetaDataChanged()
    {
        bool title = HasTitleChanged();
        bool subtitle = HasSubtitleChanged();
        bool cover = HasCoverUrlChanged();

        return title || subtitle || cover;
    }

    private bool HasTitleChanged()
    {
        // Unchanged when the title equals either the track or the artist name, since either may
        // have been picked as the title.
        return Title != (CurrentTrackViewModel?.TrackName) &&
               Title != (CurrentTrackViewModel?.ArtistName);
    }

    private bool HasSubtitleChanged()
    {
        return Subtitle != (CurrentTrackViewModel?.ArtistName) &&
               Subtitle != (CurrentTrackViewModel?.TrackName);
    }

    private bool HasCoverUrlChanged()
    {
        // Changed only when the cover matches neither URL. A null CoverUrl always counts as
        // changed, because the null-conditional result is never true.
        return (CoverUrl?.Equals(CurrentTrackViewModel?.CoverImageUrl) != true &&
                (CoverUrl?.Equals(CurrentTrackViewModel?.CoverLargeImageUrl) != true));
    }

    private void OnEnabledMessage(LockScreenEnabledOrDisabledMessage enabledMessage)
    {
        // Follows the same rule as LoadIsLockscreenEnabled, with the enabled state taken from the
        // message instead of storage.
        Enabled = enabledMessage.Enabled;
        if (Enabled)
        {
            SpeakerVolume = PlayerManager.Volume;
        }
    }
}
