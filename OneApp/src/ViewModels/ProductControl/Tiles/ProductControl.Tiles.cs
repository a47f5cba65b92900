/*
 * Shows the product's active sound mode (a tone-touch preset) as a tile name plus an icon and
 * color chosen by the quadrant of the preset's X/Y point, and opens a sheet to pick, edit, create
 * or delete presets. On load, or when the product comes online, InitSoundModeAsync decides
 * enablement by product type, subscribes to change events, clears the cached preset list and
 * resolves the active preset through GetCurrentActiveSoundModeAsync. That resolution tries
 * listening modes first, then advanced sound modes, and finally matches the current configuration
 * against the cached list. LoadSoundModesAsync fills the cached list lazily under an async lock,
 * and the picker sheet, deletion and active-mode resolution all share it.
 * UpdateCurrentActiveSoundMode stores the resolved preset, marks it in the list and refreshes the
 * tile; the in-call state can temporarily override the display.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;
using OneApp.Dratedex.Helpers;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.ProductControl;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.AppRoot;
using OneApp.ViewModels.Feature.ExpressTuning;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlSoundModesTileViewModel : ProductControlTileViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlSoundModesTileViewModel));

    private readonly Lazy<IDialogManager> _dialogManager;
    private readonly Lazy<ISoundManager> _soundManager;
    private readonly Lazy<IToneTouchManager> _toneTouchManager;
    /// <summary>
    /// Cached preset list. An empty list means "not loaded", so LoadSoundModesAsync fetches only
    /// when it is empty. InitSoundModeAsync and deletion can empty it, which forces the next load
    /// to fetch again.
    /// </summary>
    private readonly List<ToneTouchPresets> _soundModes = [];
    private readonly AsyncLock _soundModesLock = new();
    /// <summary>
    /// Cell group of the most recently opened sheet. DeleteSoundModeAsync removes cells from it,
    /// and LoadSoundModesAsync resets it to null when the list is refetched.
    /// </summary>
    private SelectableCellGroupViewModel _sheetList;
    private bool _isInCall;
    /// <summary>
    /// Last resolved active preset. It starts as the default placeholder, whose empty name SetName
    /// shows as a single space. It is kept while a call overrides the display, so the tile can be
    /// restored afterwards.
    /// </summary>
    private ToneTouchPresets _currentActiveSoundMode = ToneTouchPresetsDefault;

    /// <summary>
    /// Calls UpdateCurrentActiveSoundMode with the default preset so the tile has a name and icon
    /// before any load. The preset list is still empty at that point, so marking it changes
    /// nothing.
    /// </summary>
    public ProductControlSoundModesTileViewModel(IProduct product, int columns = 1) : base(product, columns)
    {
        _dialogManager = ServiceHelper.GetService<Lazy<IDialogManager>>();
        _soundManager = ServiceHelper.GetService<Lazy<ISoundManager>>();
        _toneTouchManager = ServiceHelper.GetService<Lazy<IToneTouchManager>>();

        Title = FeatureResources.ProductControlSoundMode;
        UpdateCurrentActiveSoundMode(_currentActiveSoundMode);
    }

    public override ProductControlTileTypes TileType => ProductControlTileTypes.SoundMode;

    /// <summary>
    /// Set returns false for an unchanged value, so setting the same state raises nothing and does
    /// not touch the display. Callers that need a refresh call UpdateIsInCallSoundMode themselves.
    /// </summary>
    public bool IsInCall
    {
        get => _isInCall;
        private set
        {
            if (Set(ref _isInCall, value))
            {
                RaisePropertyChanged(nameof(IsEnabled));
                UpdateIsInCallSoundMode();
            }
        }
    }

    /// <summary>
    /// Each read builds a new object with a fixed Id, so these placeholders are recognised by Id
    /// rather than by reference. None of these Ids match a preset from the manager, so
    /// UpdateActiveSoundMode leaves every listed preset inactive for them.
    /// </summary>
    protected static ToneTouchPresets ToneTouchPresetsDefault => new() { Id = "_default_", Name = string.Empty };
    protected static ToneTouchPresets ToneTouchPresetsOptimal => new() { Id = "_optimal", Name = FeatureResources.PresetOptimalLabel };
    protected static ToneTouchPresets ToneTouchPresetsNone => new() { Id = "_none_", Name = FeatureResources.GeneralNone };
    /// <summary>
    /// Passed to GetPresetsAsync, so a subclass that overrides this gets the gaming preset set.
    /// </summary>
    protected virtual bool IsGamingMode => false;

    private ISoundManager SoundManager => _soundManager.Value;
    private IToneTouchManager ToneTouchManager => _toneTouchManager.Value;

    public override void OnLoad()
    {
        // Initialization is started without awaiting, so base.OnLoad can finish before the tile
        // shows the real mode.
        BackgroundTask.RunNonBlocking(InitSoundModeAsync());
        base.OnLoad();
    }

    public override void OnUnload()
    {
        // Removes all three handlers that InitSoundModeAsync may have attached. Init detaches each
        // one before attaching it, so repeated loads never stack subscriptions.
        Product.ListeningMode.ListeningModeChanged -= OnListeningModeChanged;
        Product.Playback.AudioSourceChanged -= OnAudioSourceChanged;
        Product.AncTransparency.IsInCallChanged -= OnIsInCallChanged;
        base.OnUnload();
    }

    public override void OnTilePressed(Rect? originBounds = null)
    {
        BackgroundTask.RunNonBlocking(OpenSelectList());
    }

    public override void OnTilePressedWhenDisabled()
    {
        // Only explains the stereo-pairing case, which mirrors the IsEnabled rule in
        // InitSoundModeAsync. Other causes of a disabled tile, such as an unreachable product or
        // an EZ4 without usable group members, show no notification.
        if (Product is IPortableProduct p && p.StereoPairing?.IsPaired == true && ProductReachable)
        {
            AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralIxsaVexNotAvailableWhenOTGStereoPaired, NotificationType.Warning));
        }
    }

    public override void OnTileLongPressed()
    {
        // The Id may belong to a placeholder ("_default_", "_optimal", "_none_") when no listed
        // preset is active.
        OpenSoundModeEdit(_currentActiveSoundMode.Id);
    }

    public override void OnProductChangedToOnline()
    {
        base.OnProductChangedToOnline();
        BackgroundTask.RunNonBlocking(InitSoundModeAsync());
    }

    protected virtual void SetIcon(ToneTouchPresets preset)
    {
        // A null preset is treated as the origin (0,0). The origin matches none of the quadrant
        // checks, so the result is the speaker icon in black.
        FontImage = GetImage(preset?.X ?? 0, preset?.Y ?? 0);
        FontImageColor = GetColor(preset?.X ?? 0, preset?.Y ?? 0);
    }

    protected virtual void SetName(string name)
    {
        // An empty name is replaced by a single space, so Value is never an empty string. name
        // must not be null, since its Length is read.
        Value = name.Length == 0 ? " " : name;
    }

    /// <summary>
    /// An active preset gets a selected cell with a white icon on its quadrant color; an inactive
    /// one gets its quadrant-colored icon on grey. Every cell gets a settings swipe that edits the
    /// preset by Id, and deletable presets also get a delete swipe. The preset itself is stored as
    /// identificationObject, so OpenSelectList and DeleteSoundModeAsync can map a cell back to it.
    /// </summary>
    protected virtual SelectableCellViewModelBase CreateCell(ToneTouchPresets preset)
    {
        var cell = new SelectableActionCellViewModel(
            preset.Name,
            GetImage(preset.X, preset.Y),
            preset.IsActive ? RalvinexColors.RalvinexWhite : GetColor(preset.X, preset.Y),
            identificationObject: preset,
            rightSwipeItems:
            [
                new SwipeItemViewModel(
                    FontImageEnum.Settings,
                    RalvinexColors.HighlightBlack,
                    new RelayCommand<string>(OpenSoundModeEdit),
                    preset.Id,
                    iconPositionNearCell: true)
            ])
        {
            IsSelected = preset.IsActive,
            SelectedBackgroundColor = preset.IsActive ? GetColor(preset.X, preset.Y) : RalvinexColors.ActionGrey,
            SelectedTextColor = RalvinexColors.RalvinexWhite,
        };

        if (preset.CanBeDeleted)
        {
            cell.RightSwipeItems.Add(
                new SwipeItemViewModel(
                    FontImageEnum.Delete,
                    RalvinexColors.HighlightRed,
                    new RelayCommand<ToneTouchPresets>(PromptDeleteSoundModeAsync),
                    preset,
                    false));
        }

        return cell;
    }

    protected virtual void OpenSoundModeEdit(string presetId)
    {
        // The Mozart check comes first, so a product with both capabilities uses the basic editor.
        // A null presetId comes from the "create new" footer.
        if (Product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(Product.ProductInfo.ProductSoftwareVersion()))
        {
            AppServices.Navigation.NavigateToEditListeningMode(Product.ProductInfo.JabberId, presetId);
        }
        else if (Product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
        {
            AppServices.Navigation.NavigateToEditListeningModeAdvanced(Product.ProductInfo.JabberId, presetId);
        }
        else
        {
            AppServices.Navigation.NavigateToEditListeningMode(Product.ProductInfo.JabberId, presetId);
        }
    }

    /// <summary>
    /// async void so it can back a RelayCommand. The destructive button passes the preset on to
    /// DeleteSoundModeAsync, and Cancel only dismisses the dialog.
    /// </summary>
    protected async void PromptDeleteSoundModeAsync(ToneTouchPresets selectedToneTouch)
    {
        var dialog = new AppDialogViewModel(
            FeatureResources.GeneralConfirmDelete, true, null)
        {
            IsVisible = true,
            FeatureFontIcon = FontImageEnum.Trash,
            DescriptionTextVM = { Text = FeatureResources.DeleteSoundModePrompt },
            DestructiveButtonViewModel =
            {
                Text = FeatureResources.AppNotificationButtonDelete,
                Command = new RelayCommand<ToneTouchPresets>(DeleteSoundModeAsync),
                CommandParameter = selectedToneTouch
            },
            SecondaryButtonViewModel =
            {
                Text = FeatureResources.GeneralCancel,
                Command = new RelayCommand(DismissSheetAsync)
            }
        };

        await _dialogManager.Value.DisplayNofiticationAsDialogAsync(dialog);
    }

    protected virtual async Task<List<ToneTouchPresets>> GetSoundModesAsync()
    {
        // Drops every preset for which FilterSoundMode returns true.
        return (await ToneTouchManager.GetPresetsAsync(Product, IsGamingMode, true))
            .Where(p => !FilterSoundMode(p)).ToList();
    }

    /// <summary>
    /// True only for an original preset whose name is still its Direction's text. For example, an
    /// original preset named exactly as its direction is hidden, while a renamed one stays listed.
    /// A null preset does not match the pattern and returns false.
    /// </summary>
    protected virtual bool FilterSoundMode(ToneTouchPresets soundMode)
    {
        return soundMode is
        {
            Original: true
        } && soundMode.Direction.ToText() == soundMode.Name;
    }

    /// <summary>
    /// Resolves the preset shown on the tile. When nothing matches, it returns a placeholder that
    /// carries the current coordinates, or Optimal, or Default.
    /// </summary>
    protected virtual async Task<ToneTouchPresets> GetCurrentActiveSoundModeAsync()
    {
        ToneTouchConfiguration toneTouchConfiguration = null;

        if (Product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(Product.ProductInfo.ProductSoftwareVersion()))
        {
            var activeListeningModeId = await Product.ListeningMode.GetActiveListeningModeIdAsync();

            // No active listening mode Id means Default immediately, without consulting the
            // configuration or the preset list.
            if (activeListeningModeId.HasValue)
            {
                // A negative Id is treated as "no listening mode", so resolution continues with
                // the current configuration.
                var currentListeningMode = activeListeningModeId >= 0
                    ? await Product.ListeningMode.GetListeningModeByIdAsync(activeListeningModeId.GetValueOrDefault())
                    : null;

                if (currentListeningMode != null)
                {
                    var activeToneTouchPreset = ToneTouchToListeningModeHelper.ConvertToToneTouchPreset(currentListeningMode);

                    // A hidden built-in mode is shown as None at its coordinates, not under its
                    // direction name.
                    if (FilterSoundMode(activeToneTouchPreset))
                    {
                        return ToneTouchToListeningModeHelper.SetCoordinates(ToneTouchPresetsNone, activeToneTouchPreset.X, activeToneTouchPreset.Y, activeToneTouchPreset.Z);
                    }

                    return activeToneTouchPreset;
                }

                toneTouchConfiguration ??= await GetCurrentConfiguration();

                // If the configuration is also null, execution continues to the list-based
                // fallback below.
                if (toneTouchConfiguration != null)
                {
                    return ToneTouchToListeningModeHelper.SetCoordinates(ToneTouchPresetsNone, toneTouchConfiguration.X, toneTouchConfiguration.Y, toneTouchConfiguration.Z);
                }
            }
            else
            {
                return ToneTouchPresetsDefault;
            }
        }
        else if (Product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
        {
            var activeSoundMode = await SoundManager.GetSoundModeSetup(Product).GetActiveSoundModeAsync();

            // When the configuration's point differs from the active mode's point, None is shown
            // at the configuration's coordinates instead of the mode. A null active mode falls
            // through to the list-based fallback.
            if (activeSoundMode != null)
            {
                var activeToneTouchPreset = activeSoundMode.ToToneTouchPresets(true);

                toneTouchConfiguration ??= await GetCurrentConfiguration();

                return toneTouchConfiguration != null && !toneTouchConfiguration.AreEqual(activeToneTouchPreset, onlyCoordinates: true)
                    ? ToneTouchToListeningModeHelper.SetCoordinates(ToneTouchPresetsNone, toneTouchConfiguration.X, toneTouchConfiguration.Y, toneTouchConfiguration.Z)
                    : activeToneTouchPreset;
            }
        }

        // Fetches presets only if the cache is empty. The result tells whether the product's
        // active flags are fresh.
        var soundModesLoaded = await LoadSoundModesAsync();

        toneTouchConfiguration ??= await GetCurrentConfiguration();

        if (toneTouchConfiguration != null)
        {
            // On a fresh load, a preset the product flagged active wins. Otherwise the first preset
            // whose coordinates equal the current configuration is used, so two presets at the same
            // point resolve to the earlier one in the list.
            var selectedPreset = (soundModesLoaded ? _soundModes.FirstOrDefault(p => p.IsActive) : null) ?? _soundModes.FirstOrDefault(p => toneTouchConfiguration.AreEqual(p, onlyCoordinates: true));

            if (selectedPreset != null)
            {
                return selectedPreset;
            }

            // No preset at the configured point gives None at that point, except at the origin.
            // For example, (0.3, -0.2) yields None with those coordinates, while (0, 0) yields
            // Optimal.
            return toneTouchConfiguration == null || toneTouchConfiguration.X != 0 || toneTouchConfiguration.Y != 0
                ? ToneTouchToListeningModeHelper.SetCoordinates(ToneTouchPresetsNone, toneTouchConfiguration.X, toneTouchConfiguration.Y, toneTouchConfiguration.Z)
                : ToneTouchPresetsOptimal;
        }

        return ToneTouchPresetsDefault;
    }

    protected virtual async Task SetActiveSoundModeAsync(ToneTouchPresets preset)
    {
        // The tile changes only when the manager reports success; otherwise the previous active
        // mode stays shown.
        if (await ToneTouchManager.SetSelectedPresetAsync(Product, preset))
        {
            UpdateCurrentActiveSoundMode(preset);
        }
    }

    /// <summary>
    /// Returns true only when this call fetched the presets, and false when the cache already had
    /// items. The lock serialises concurrent loads from the sheet and from resolution, so the list
    /// is not filled twice. If the manager returns no presets, the next call fetches again.
    /// </summary>
    protected async Task<bool> LoadSoundModesAsync()
    {
        using (await _soundModesLock.LockAsync())
        {
            if (_soundModes.Any())
            {
                return false;
            }

            _sheetList = null;

            _soundModes.AddRange(await GetSoundModesAsync());

            // After a successful migration the list is fetched again, so it reflects what now
            // lives on the product.
            if (await ToneTouchManager.MigrateSoundModesFromCloudToProductAsync(Product, _soundModes))
            {
                _soundModes.Clear();
                _soundModes.AddRange(await GetSoundModesAsync());
            }

            return true;
        }
    }

    protected virtual void UpdateCurrentActiveSoundMode(ToneTouchPresets preset)
    {
        // Replaces whatever the in-call override showed. An unreachable product gets a blank name
        // but still gets the preset's icon.
        _currentActiveSoundMode = preset;
        UpdateActiveSoundMode(_soundModes, preset.Id);
        SetName(ProductReachable ? preset.Name : string.Empty);
        SetIcon(preset);
    }

    protected void UpdateActiveSoundMode(List<ToneTouchPresets> soundModes, string id)
    {
        // Marks exactly the presets whose Id equals id and clears the flag on all the others.
        soundModes.ForEach(s => s.IsActive = s.Id == id);
    }

    private void OnAudioSourceChanged(object sender, AppAudioSources audioSources)
    {
        // A null event argument compares unequal, so it counts as not in a call.
        IsInCall = audioSources?.AudioSource == AppAudioSource.MobiusCall;
    }

    private void OnIsInCallChanged(object sender, bool e)
    {
        IsInCall = e;
    }

    private async Task InitSoundModeAsync()
    {
        // A stereo-paired portable product is disabled even when reachable. For EZ4 this value can
        // be overridden below.
        IsEnabled = ProductReachable && Product is not IPortableProduct { StereoPairing.IsPaired: true };

        Product.ListeningMode.ListeningModeChanged -= OnListeningModeChanged;
        Product.ListeningMode.ListeningModeChanged += OnListeningModeChanged;

        // Forces the next LoadSoundModesAsync to refetch, so presets changed on the product while
        // it was offline are picked up.
        _soundModes.Clear();

        if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950) || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS) || Product.ProductType.Equals(ProductTypeFactory.AllProducts.Calranex980))
        {
            UpdateCurrentActiveSoundMode(await GetCurrentActiveSoundModeAsync());

            if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950) || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS))
            {
                // The setter only refreshes the display on a change, so UpdateIsInCallSoundMode is
                // called explicitly to apply the initial state.
                IsInCall = await Product.AncTransparency.IsInCall;
                UpdateIsInCallSoundMode();
                Product.AncTransparency.IsInCallChanged -= OnIsInCallChanged;
                Product.AncTransparency.IsInCallChanged += OnIsInCallChanged;
            }
            else if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.Calranex980))
            {
                IsInCall = await IsInCallStateAsync();
                UpdateIsInCallSoundMode();
                Product.Playback.AudioSourceChanged -= OnAudioSourceChanged;
                Product.Playback.AudioSourceChanged += OnAudioSourceChanged;
            }
        }
        else if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.EZ4))
        {
            var activeSpeakerGroup = await Product.SpeakerGroup.GetActiveSpeakerGroupAsync();

            // Without an active speaker group, IsEnabled keeps the value computed above and the
            // displayed mode is not refreshed.
            if (activeSpeakerGroup != null)
            {
                var speakerGroup = await Product.SpeakerGroup.GetRawSpeakerGroupAsync(activeSpeakerGroup.Id.ToString());
                // EZ4 is enabled only when the active speaker group has at least one member whose
                // id does not start with "Zaldelio" and whose role is known.
                IsEnabled = speakerGroup?.Items?.Where(x => !x.Id.StartsWith("Zaldelio")).Where(x => x.Role != SpeakerGroupMemberRole.Unknown).Any() == true;

                if (IsEnabled)
                {
                    UpdateCurrentActiveSoundMode(await GetCurrentActiveSoundModeAsync());
                }
            }
        }
        else
        {
            UpdateCurrentActiveSoundMode(await GetCurrentActiveSoundModeAsync());
        }
    }

    private void UpdateIsInCallSoundMode()
    {
        // Shows the call title with the default icon (speaker, black) and leaves
        // _currentActiveSoundMode untouched. This lets the not-in-call branch restore the stored
        // preset.
        if (IsInCall)
        {
            SetName(FeatureResources.ProductControlAncPresetsInCallTitle);
            SetIcon(ToneTouchPresetsDefault);
        }
        else
        {
            UpdateCurrentActiveSoundMode(_currentActiveSoundMode);
        }
    }

    private async Task<bool> IsInCallStateAsync()
    {
        var audioSources = await Product.Playback.GetAudioSourceAsync();

        return audioSources?.AudioSource == AppAudioSource.MobiusCall;
    }

    private async Task OpenSelectList()
    {
        // Only a fresh load needs re-marking, because fetched presets carry the product's own
        // active flags.
        if (await LoadSoundModesAsync())
        {
            UpdateActiveSoundMode(_soundModes, _currentActiveSoundMode.Id);
        }

        // Products with advanced listening modes get no "create new" footer.
        var isHiddenForListeningModesAdvancedProducts = Product.ProductType.Capabilities.SoundCapabilities is { HasListeningModesAdvancedOnProduct: true };

        var selectableCell = isHiddenForListeningModesAdvancedProducts
            ? null
            : new SelectableActionCellViewModel(FeatureResources.CreateNew, FontImageEnum.NewNew, RalvinexColors.RalvinexBlack);

        _sheetList = new SelectableCellGroupViewModel(
        [
            .. _soundModes.Select(CreateCell)
        ], footerItem: selectableCell);

        var sheet = new HeroListSheetModel(Title, cellGroups: [_sheetList]);

        var selectedCell = await SheetManager.DisplayHeroListSheetAsync(sheet);

        // A preset cell sets that preset as active. A cell without an identification object can
        // only be the footer and opens the editor for a new preset. A dismissed sheet (null) does
        // nothing.
        if (selectedCell is { IdentificationObject: ToneTouchPresets selectedToneTouch })
        {
            await SetActiveSoundModeAsync(selectedToneTouch);
        }
        else if (selectedCell is { IdentificationObject: null })
        {
            OpenSoundModeEdit(null);
        }
    }

    private void DismissSheetAsync()
    {
        // Closes the confirmation dialog without waiting for it.
        BackgroundTask.RunNonBlocking(_dialogManager.Value.DismissAsync());
    }

    private async void DeleteSoundModeAsync(ToneTouchPresets selectedToneTouch)
    {
        DismissSheetAsync();

        // Local state is changed only after the product confirms the deletion.
        if (await ToneTouchManager.DeletePresetAsync(Product, selectedToneTouch.Id))
        {
            _soundModes.RemoveAll(m => m.Id == selectedToneTouch.Id);

            // The cell is found by reference to the same preset object that was bound to the
            // delete swipe.
            _sheetList?.List?.Remove(_sheetList?.List?.OfType<SelectableActionCellViewModel>().FirstOrDefault(x => x.IdentificationObject == selectedToneTouch));

            // Re-resolves the active mode, since the deleted preset may have been the active one.
            UpdateCurrentActiveSoundMode(await GetCurrentActiveSoundModeAsync());
        }
    }

    private async void OnListeningModeChanged(object sender, ListeningMode e)
    {
        // Ignores the event's payload and re-resolves from the product, so the result stays
        // consistent with the other resolution paths.
        UpdateCurrentActiveSoundMode(await GetCurrentActiveSoundModeAsync());
    }

    private Task<ToneTouchConfiguration> GetCurrentConfiguration()
    {
        return ToneTouchManager.GetCurrentIxsavexAsync(Product);
    }

    /// <summary>
    /// Checks run in a fixed order, so points on an axis go to the first quadrant that accepts
    /// them. For example, (2, 0) is Bright (yellow), (0, -1) is Relaxed (green), (-1, 0) is
    /// Energetic (red), and (0, 0) matches none and gets black.
    /// </summary>
    private Color GetColor(float x, float y)
    {
        if (IsBright(x, y))
        {
            return RalvinexColors.RalvinexYellow;
        }
        else if (IsRelaxed(x, y))
        {
            return RalvinexColors.IxsavexGreen;
        }
        else if (IsEnergetic(x, y))
        {
            return RalvinexColors.IxsavexRed;
        }
        else if (IsWarm(x, y))
        {
            return RalvinexColors.IxsavexBlue;
        }

        return RalvinexColors.RalvinexBlack;
    }

    /// <summary>
    /// Uses the same quadrant order as GetColor, so each icon always pairs with the same color.
    /// </summary>
    private FontImageEnum GetImage(float x, float y)
    {
        if (IsBright(x, y))
        {
            return FontImageEnum.SettingsIconFloorStandingLamp;
        }
        else if (IsRelaxed(x, y))
        {
            return FontImageEnum.SettingsIconArmchair;
        }
        else if (IsEnergetic(x, y))
        {
            return FontImageEnum.SettingsIconJalnoroLevel;
        }
        else if (IsWarm(x, y))
        {
            return FontImageEnum.SettingsIconBarStool;
        }

        return FontImageEnum.SettingsIconSpeaker;
    }

    private bool IsBright(float x, float y)
    {
        // Closed quadrant x ≥ 0, y ≥ 0 without the origin; each of the other three checks has the
        // same form for its own quadrant.
        return (x >= 0 && y > 0) || (x > 0 && y >= 0);
    }

    private bool IsRelaxed(float x, float y)
    {
        return (x >= 0 && y < 0) || (x > 0 && y <= 0);
    }

    private bool IsEnergetic(float x, float y)
    {
        return (x <= 0 && y > 0) || (x < 0 && y >= 0);
    }

    private bool IsWarm(float x, float y)
    {
        return (x <= 0 && y < 0) || (x < 0 && y <= 0);
    }
}
