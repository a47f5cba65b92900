/*
 * Edits the advanced settings of a listening mode: a ToneTouch preset and, when the product
 * supports the DSP sound filter, content processing, upmix, virtualize and LFE tuning. Each
 * setting setter sends the new value to the product's sound filter and recomputes save state.
 * AdvancedSettingsChanged compares the current values with a baseline read from the active sound
 * mode. DerivedUpdateControls starts a load that first captures that baseline and then assigns the
 * product's current filter values. Save writes the ToneTouch preset and re-reads it, after which
 * the baseline is refreshed; reset restores ToneTouch and the baseline values. The footer buttons'
 * enabled state follows SaveEnabled and ShowIxsaVexReset through RaisePropertyChanged.
 */
using CommunityToolkit.Mvvm.Input;

using OneApp.Application.Interfaces.Managers;
using OneApp.Dratedex.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Strings;
using OneApp.Utilities.Timers;
using OneApp.Interfaces;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.PageModels.ProductControl.ListeningModes;

/// <summary>
/// PageModel for EditListeningModeAdvanced Page
/// </summary>
public class EditListeningModeAdvancedPageModel : EditListeningModeLegacyPageModelBase
{
    /// <summary>
    /// Each executor wraps one sound-filter setter, so the switch setters hand values over through
    /// ChangeValue instead of calling the product themselves.
    /// </summary>
    private readonly ThrottlingExecutor<bool> _enableUpmixExecutor;
    private readonly ThrottlingExecutor<bool> _enableVirtualizeExecutor;
    private readonly ThrottlingExecutor<bool> _enableLfeTuningEecutor;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<Dratedex.Interfaces.Managers.ISoundManager> _soundManager;
    private readonly Lazy<INotificationManager> _notificationManager;

    private bool _isWall;
    private string _selectedContentProcessingName;
    private ContentProcessing _contentProcessing;
    private bool _upmixEnabled;
    private bool _virtualizeEnabled;
    private bool _lfeTuningEnabled;
    /// <summary>
    /// The initial fields hold the baseline read by UpdateInitialDspValuesAsync.
    /// AdvancedSettingsChanged compares against them, and ResetPreset writes them back through the
    /// setters.
    /// </summary>
    private bool _initialUpmixEnabled;
    private bool _initialVirtualizeEnabled;
    private bool _initialLfeTuningEnabled;
    private ContentProcessing _initialContentProcessing;
    private ISheetManager _sheetManager;

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="productManager">Product manager</param>
    /// <param name="abToggleManager">Ab toggle manager</param>
    /// <param name="navigationService">Navigation manager</param>
    /// <param name="buildTypeManager">Build type manager</param>
    /// <param name="toneTouchManager">ToneTouch manager</param>
    /// <param name="dialogService">Dialog service</param>
    /// <param name="messengerHub">Messenger Hub</param>
    /// <param name="soundManager">Sound manager</param>
    /// <param name="sheetManager">Display options manager</param>
    /// <param name="notificationManager">Notification manager</param>
    public EditListeningModeAdvancedPageModel(
        IProductList productManager,
        IABToggleManager abToggleManager,
        INavigationService navigationService,
        IBuildTypeManager buildTypeManager,
        IToneTouchManager toneTouchManager,
        IDialogService dialogService,
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<Dratedex.Interfaces.Managers.ISoundManager> soundManager,
        Lazy<INotificationManager> notificationManager,
        ISheetManager sheetManager) : base(productManager, abToggleManager, navigationService, buildTypeManager, toneTouchManager, dialogService)
    {
        // The lambdas read Product when they run, not at construction. Because of the
        // null-conditional call, no filter call is made while Product is null.
        _enableUpmixExecutor = new(enabled => Product?.SoundFilter.SetUpmixAsync(enabled), 500);
        _enableVirtualizeExecutor = new(enabled => Product?.SoundFilter.SetVirtualizeAsync(enabled), 500);
        _enableLfeTuningEecutor = new(enabled => Product?.SoundFilter.SetLfeTuningAsync(enabled), 500);
        _messengerHub = messengerHub;
        _soundManager = soundManager;
        _notificationManager = notificationManager;
        _sheetManager = sheetManager;

        // The enabled state passed here applies only at construction. Afterwards
        // RaisePropertyChanged keeps both buttons in step with SaveEnabled and ShowIxsaVexReset.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSave, ShowSavingOptionsCommand, SaveEnabled);
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralResetToRalvinexDefault, ResetIxsaVexCommand, ShowIxsaVexReset);

        // The cell and the property keep each other in step: the toggled command writes the
        // property, and the property setter writes the cell's Value. `newValue?.Value == true`
        // turns a null cell or value into false. For example, switching upmix on sets UpmixEnabled
        // to true, and the setter then sets UpmixSwitchVM.Value to true; a repeated toggle with
        // the same value stops at the setter's equality check.
        UpmixSwitchVM = new SwitchWithDescriptionActionCellViewModel(UpmixTitle, UpmixEnabled);
        UpmixSwitchVM.ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(newValue => UpmixEnabled = newValue?.Value == true);

        VirtualizeSwitchVM = new SwitchWithDescriptionActionCellViewModel(VirutalizeTitle, VirtualizeEnabled);
        VirtualizeSwitchVM.ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(newValue => VirtualizeEnabled = newValue?.Value == true);

        LfeTunningSwitchVM = new SwitchWithDescriptionActionCellViewModel(LfeTitle, LfeTuningEnabled);
        LfeTunningSwitchVM.ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(newValue => LfeTuningEnabled = newValue?.Value == true);

        // The radio options are built from the enum member names, while GetContentProcessing
        // compares against the localized High, Low and Off strings. A picked title is therefore
        // matched against the member names first.
        var contentProcessingOptions = Enum.GetNames(typeof(ContentProcessing))
            .Select(option => new RadioActionCellViewModel(option, option, option == SelectedContentProcessingName))
            .ToList();

        // A picked title is first parsed as an enum member name; otherwise GetContentProcessing
        // matches it against the localized labels, or keeps the current value. For example,
        // picking "Low" parses to ContentProcessing.Low; the setter then sends it to the product
        // and shows the localized Low label.
        var contentProcessingTapCommand = new Microsoft.Maui.Controls.Command(async () =>
        {
            var radioSelect = new RadioGroupViewModel(ContentProcessingTitle, ContentProcessingTitle, contentProcessingOptions);
            var result = await _sheetManager.DisplayRadioSelectListAsync(ContentProcessingTitle, radioSelect);

            ContentProcessing = Enum.TryParse<ContentProcessing>(result.Title, out var picked) ? picked : GetContentProcessing(result.Title);
            ContentProcessingVM.InfoValue = GetStringFor(_contentProcessing);
        });

        // ContentProcessingVM is assigned last, but the SelectedContentProcessingName setter
        // writes to ContentProcessingVM.InfoValue. That setter therefore must not run before this
        // assignment.
        ContentProcessingVM = new CommandActionCellViewModel(ContentProcessingTitle, contentProcessingTapCommand, ImageType.ArrowRight, value: SelectedContentProcessingName);
    }

    /// <summary>
    /// Upmix Switch Action cell
    /// </summary>
    public SwitchWithDescriptionActionCellViewModel UpmixSwitchVM { get; private set; }

    /// <summary>
    /// Virtualize Switch Action cell
    /// </summary>
    public SwitchWithDescriptionActionCellViewModel VirtualizeSwitchVM { get; private set; }

    /// <summary>
    /// Lfe Tunning Switch Action cell
    /// </summary>
    public SwitchWithDescriptionActionCellViewModel LfeTunningSwitchVM { get; private set; }

    /// <summary>
    /// Content Processing Action cell
    /// </summary>
    public CommandActionCellViewModel ContentProcessingVM { get; private set; }

    /// <summary>
    /// Method to be called when properties on the PageModel are modified.
    /// </summary>
    /// <param name="propertyName">Name of the property that changed.</param>
    protected override void RaisePropertyChanged(string propertyName)
    {
        // Only these two property names touch the footer. Every name, including these, is still
        // forwarded to the base afterwards.
        if (propertyName == nameof(SaveEnabled))
        {
            FooterViewModel.Primary.IsEnabled = SaveEnabled;
        }
        else if (propertyName == nameof(ShowIxsaVexReset))
        {
            FooterViewModel.Secondary.IsEnabled = ShowIxsaVexReset;
        }

        base.RaisePropertyChanged(propertyName);
    }

    /// <summary>
    /// Name of selected content processing ItemCell
    /// </summary>
    public string SelectedContentProcessingName
    {
        get => _selectedContentProcessingName;
        set
        {
            // InfoValue is rewritten on every assignment, even when Set finds the value unchanged.
            Set(ref _selectedContentProcessingName, value);
            ContentProcessingVM.InfoValue = _selectedContentProcessingName;
        }
    }

    /// <summary>
    /// Content Processing
    /// </summary>
    public ContentProcessing ContentProcessing
    {
        get => _contentProcessing;
        set
        {
            // Assigning the same value does nothing: no sound-filter call and no save-state
            // recompute. The SetContentProcessingAsync call is not awaited, so the setter returns
            // before the product answers.
            if (_contentProcessing != value)
            {
                Set(ref _contentProcessing, value);
                SelectedContentProcessingName = GetStringFor(_contentProcessing);
                Product.SoundFilter.SetContentProcessingAsync(_contentProcessing);
                UpdateSaveState();
            }
        }
    }

    /// <summary>
    /// Upmix Enabled
    /// </summary>
    public bool UpmixEnabled
    {
        get => _upmixEnabled;
        set
        {
            // The order is: store the value, queue it on the executor, recompute save state, then
            // mirror it into the switch cell. The equality guard keeps the cell write from
            // starting another round.
            if (_upmixEnabled != value)
            {
                Set(ref _upmixEnabled, value);
                _enableUpmixExecutor.ChangeValue(_upmixEnabled);
                UpdateSaveState();
                UpmixSwitchVM.Value = _upmixEnabled;
            }
        }
    }

    /// <summary>
    /// Virtualize Enabled
    /// </summary>
    public bool VirtualizeEnabled
    {
        get => _virtualizeEnabled;
        set
        {
            // This setter works like UpmixEnabled, but through the virtualize executor and switch
            // cell.
            if (_virtualizeEnabled != value)
            {
                Set(ref _virtualizeEnabled, value);
                _enableVirtualizeExecutor.ChangeValue(_virtualizeEnabled);
                UpdateSaveState();
                VirtualizeSwitchVM.Value = _virtualizeEnabled;
            }
        }
    }

    /// <summary>
    /// Lfe Tuning Enabled
    /// </summary>
    public bool LfeTuningEnabled
    {
        get => _lfeTuningEnabled;
        set
        {
            // This setter works like UpmixEnabled, but through the LFE tuning executor and switch
            // cell.
            if (_lfeTuningEnabled != value)
            {
                Set(ref _lfeTuningEnabled, value);
                _enableLfeTuningEecutor.ChangeValue(_lfeTuningEnabled);
                UpdateSaveState();
                LfeTunningSwitchVM.Value = _lfeTuningEnabled;
            }
        }
    }

    /// <summary>
    /// Flag to detect active presets with DSP controls
    /// </summary>
    public bool HasDspControls => Product.ProductType.Capabilities.SoundCapabilities.SupportsSoundDspFilter;

    /// <summary>
    /// True if Advanced Settings changed in comparison with initial values
    /// </summary>
    public override bool AdvancedSettingsChanged =>
        HasDspControls &&
        (_initialContentProcessing != _contentProcessing ||
        _initialLfeTuningEnabled != _lfeTuningEnabled ||
        _initialUpmixEnabled != _upmixEnabled ||
        _initialVirtualizeEnabled != _virtualizeEnabled);

    /// <summary>
    /// The lazy dependencies are resolved on first use, not when the page model is built.
    /// </summary>
    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private Dratedex.Interfaces.Managers.ISoundManager SoundManager => _soundManager.Value;

    private INotificationManager NotificationManager => _notificationManager.Value;

    /// <inheritdoc/>
    protected override void DerivedUpdateControls()
    {
        if (HasDspControls)
        {
            // The call is not awaited, so DerivedUpdateControls returns before any filter values
            // are loaded.
            LoadSoundFiltersAsync();
        }
    }

    /// <inheritdoc/>
    protected override async void ResetPreset()
    {
        // The loading scope lasts until the method ends, which covers the ToneTouch write and the
        // DSP assignments. The configuration takes CurrentPreset's X, Y and Z with the flag set to
        // true.
        using var _ = PageLoader.CreateLoadingScope();
        await ToneTouchManager.SetCurrentIxsavexAsync(Product, new ToneTouchConfiguration(CurrentPreset.X, CurrentPreset.Y, CurrentPreset.Z, true));

        if (HasDspControls)
        {
            // Assigning through the setters sends each value that differs to the product and
            // recomputes save state. Values that already equal the baseline are skipped by the
            // setters' guards.
            ContentProcessing = _initialContentProcessing;
            UpmixEnabled = _initialUpmixEnabled;
            VirtualizeEnabled = _initialVirtualizeEnabled;
            LfeTuningEnabled = _initialLfeTuningEnabled;
        }
    }

    /// <inheritdoc/>
    protected override async Task PerformSaveOnProductAsync()
    {
        using var _ = PageLoader.CreateLoadingScope();
        // The preset is re-read by its id after the write, so CurrentPreset reflects what the
        // product now reports.
        await ToneTouchManager.UpdateSelectedToneTouchPresetAsync(Product, ToneTouchConfiguration);
        CurrentPreset = await GetIxsavexPresetAsync(CurrentPreset.Id);
    }

    /// <inheritdoc/>
    protected override async Task UpdateControlsAfterSaveAsync()
    {
        if (HasDspControls)
        {
            // This refreshes the baseline from the active sound mode, so saved values stop
            // counting as changes once the sound mode reports them.
            await UpdateInitialDspValuesAsync();
        }
    }

    /// <inheritdoc/>
    protected override async Task<ToneTouchPresets> GetIxsavexPresetAsync(string presetId)
    {
        if (HasDspControls)
        {
            // A missing sound mode, or a sound mode without ToneTouch, gives a default ToneTouch,
            // and in that case GetTonePreset receives a null name.
            var soundMode = await SoundManager.GetSoundModeSetup(Product).GetSoundModeAsync(presetId);
            var toneTouch = soundMode?.ToneTouch ?? new();

            // DRATEDEX ToneTouch object -> App ToneTouch object -> Config TonePreset -> Preset styled for Listening Mode
            return new ToneTouchConfiguration(
                toneTouch.Gx1,
                toneTouch.Gx2,
                toneTouch.Gy1,
                toneTouch.Gy2,
                toneTouch.Gz,
                toneTouch.Enabled
                ).GetTonePreset(soundMode?.FriendlyName, presetId);
        }

        // Without DSP support the base lookup is used.
        return await base.GetIxsavexPresetAsync(presetId);
    }

    /// <inheritdoc/>
    protected override async Task<string> GetPresetIdAsync(IDictionary<string, string> parameters)
    {
        // Only using sound mode option first if current product has DSP controls (Presets screen)
        if (!parameters.ContainsKey(PresetParameterKey) && HasDspControls)
        {
            // Without an explicit preset parameter, the active sound mode is edited. A null active
            // sound mode falls back to the base lookup.
            var activeSoundMode = await SoundManager.GetSoundModeSetup(Product).GetActiveSoundModeAsync();
            if (activeSoundMode is not null)
            {
                // The numeric or structured Id is returned as its string form, which is the format
                // the preset lookup takes.
                return activeSoundMode.Id.ToString();
            }
        }

        return await base.GetPresetIdAsync(parameters);
    }

    /// <summary>
    /// async void runs fire-and-forget from DerivedUpdateControls. Exceptions are handled here,
    /// and the page may render before the values arrive.
    /// </summary>
    private async void LoadSoundFiltersAsync()
    {
        try
        {
            // The baseline is read first, so the UpdateSaveState calls triggered by the setters
            // below compare against the fresh baseline.
            await UpdateInitialDspValuesAsync();

            FilterValues filters = await Product.SoundFilter.GetFilterValuesAsync();
            // Content processing is written to the field and announced by hand, bypassing the
            // setter. Loading therefore sends no content processing value back to the product and
            // skips UpdateSaveState for it.
            _contentProcessing = filters.ContentProcessing;
            SelectedContentProcessingName = GetStringFor(_contentProcessing);
            RaisePropertyChanged(nameof(ContentProcessing));
            // These three assignments go through the setters, so each value that differs is queued
            // on its executor and save state is recomputed.
            UpmixEnabled = filters.Upmix;
            VirtualizeEnabled = filters.Virtualize;
            LfeTuningEnabled = filters.LfeTuning;
        }
        catch (Exception)
        {
            // Values that could not be read keep their current state.
        }
    }

    private async Task UpdateInitialDspValuesAsync()
    {
        // With no active sound mode, the baseline keeps its previous values; before any successful
        // read, those are false and the enum default.
        var soundMode = await SoundManager.GetSoundModeSetup(Product).GetActiveSoundModeAsync();

        if (soundMode is not null)
        {
            // The sound mode's content processing is mapped with ToAppContentProcessing into the
            // ContentProcessing enum this page compares against.
            _initialContentProcessing = soundMode.ContentProcessing.ToAppContentProcessing();
            _initialUpmixEnabled = soundMode.Upmix;
            _initialVirtualizeEnabled = soundMode.Virtualize;
            _initialLfeTuningEnabled = soundMode.LfeTuning;
        }
    }

    /// <summary>
    /// Returns the localized display label; any value outside High, Low and Off is shown as the
    /// literal "N/A".
    /// </summary>
    private string GetStringFor(ContentProcessing contentProcessing) => contentProcessing switch
    {
        ContentProcessing.High => FeatureResources.GeneralHigh,
        ContentProcessing.Low => FeatureResources.GeneralLow,
        ContentProcessing.Off => FeatureResources.GeneralOff,
        _ => "N/A"
    };

    /// <summary>
    /// Reverses GetStringFor for localized labels. Unmatched text, such as "N/A", returns the
    /// current value, so the ContentProcessing setter sees no change and does nothing.
    /// </summary>
    private ContentProcessing GetContentProcessing(string contentProcessing)
    {
        if (contentProcessing == FeatureResources.GeneralHigh)
        {
            return ContentProcessing.High;
        }
        else if (contentProcessing == FeatureResources.GeneralLow)
        {
            return ContentProcessing.Low;
        }
        else if (contentProcessing == FeatureResources.GeneralOff)
        {
            return ContentProcessing.Off;
        }

        return _contentProcessing;
    }
}
