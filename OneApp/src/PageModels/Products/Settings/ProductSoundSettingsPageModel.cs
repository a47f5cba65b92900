/*
 * Drives a product's sound settings page. When the view initializes, it resolves the product from
 * a navigation parameter, turns on only the cells and sliders that the product type's capabilities
 * allow, and loads their current values concurrently. It then raises the section visibility
 * properties. User edits go from sliders and switches into one ThrottlingExecutor per setting, and
 * each executor calls a Save method that writes to the product. Several Save methods then copy the
 * value to stereo-pair secondaries. Shared fields such as _product, _adjustmentSettings and
 * _sensitivity are filled by the loaders and read by the save paths. Line-in sensitivity moves
 * between its enum and its localized display text through two Convert overloads.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Mappers;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Managers.Sound.SoundSetup;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Core.Models.Product.Source;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using CommunityToolkit.Mvvm.Input;
using Command = Microsoft.Maui.Controls.Command;

namespace OneApp.PageModels.Products.Settings;

/// <summary>
/// Page model whose public cells and sliders are built once in the constructor, mostly hidden.
/// OnViewInitializedAsync and OnDerivedLoadAsync later show them and fill their values from the
/// product.
/// </summary>
public class ProductSoundSettingsPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Key in the view parameters that holds the product's JabberId. OnViewInitializedAsync passes
    /// it to ProductList.ResolveByJabberId.
    /// </summary>
    public const string ParameterKey = "ParameterKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductSoundSettingsPageModel");
    /// <summary>
    /// Throttle interval for every executor below. It is also added as a Task.Delay to the initial
    /// load, so the loading scope lasts at least this long even when every loader returns at once.
    /// </summary>
    private const int TimerDelayInMs = 500;

    /// <summary>
    /// Resolved on first use through the SoundManager property. Only the balance and DSP filter
    /// loaders touch it.
    /// </summary>
    private readonly System.Lazy<ISoundManager> _soundManager;
    private readonly System.Lazy<IProductSetupInitializer> _setupConductorInitializer;
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;
    private readonly IAppServices _appServices;
    /// <summary>
    /// Used only by DisplayErrorNotification for multiroom toggle failures; other errors go through
    /// NotificationManager.
    /// </summary>
    private readonly System.Lazy<ISnackbarManager> _snackbarManager;

    /// <summary>
    /// One executor per user-editable setting. The UI calls ChangeValue on each change, and the
    /// executor calls the matching Save method with the value at the 500 ms interval rather than on
    /// every change.
    /// </summary>
    private readonly ThrottlingExecutor<bool> _enableLoudnessExecutor;
    private readonly ThrottlingExecutor<bool> _enableFadeInExecutor;
    private readonly ThrottlingExecutor<bool> _enableLowLatencyLineInExecutor;
    private readonly ThrottlingExecutor<int> _enableBalanceExecutor;
    private readonly ThrottlingExecutor<int> _volumeExecutor;
    private readonly ThrottlingExecutor<int> _bassExecutor;
    private readonly ThrottlingExecutor<int> _trebleExecutor;
    /// <summary>
    /// The stereo pair cell needs at least this software version, unless the product type is S58,
    /// which qualifies at any version.
    /// </summary>
    private readonly Version _minimumSoftwareVersionForStereoPair = new Version("1.6.25000");

    /// <summary>
    /// Exposed through the ProductInfo property; set once from the resolved product during
    /// initialization.
    /// </summary>
    private ProductInfo _productInfo;
    private IProduct _product;
    /// <summary>
    /// Holds the settings read by LoadProductSoundInfoAsync. SaveProductSoundInfo replaces it with
    /// a new object built from both volume sliders.
    /// </summary>
    private VolumeSettings _volumeInfo;
    private bool _spinnerEnabled;
    /// <summary>
    /// Set true at the start of initialization and cleared at the end of OnDerivedLoadAsync. It
    /// lets that method skip reloading DSP filters when initialization has just loaded them.
    /// </summary>
    private bool _firstTimeRun;
    /// <summary>
    /// Backing field of Sensitivity. Loaders write it directly so that the setter's device write is
    /// not triggered by a value that came from the device.
    /// </summary>
    private LineInSensitivity _sensitivity;
    /// <summary>
    /// Shared by LoadLoudnessAsync and LoadFadeInAsync. The fade-in loader reuses it when it is
    /// already set instead of fetching again.
    /// </summary>
    private SoundAdjustments _adjustmentSettings;
    private bool _enabledLoudnessLoudnessControl;
    /// <summary>
    /// Read from the product's speaker link in OnDerivedLoadAsync. StereoPairButtonAction uses it
    /// to choose between editing a pair and starting pair setup.
    /// </summary>
    private bool _isSpeakerPaired;

    public ProductSoundSettingsPageModel(
        System.Lazy<ISoundManager> soundManager,
        System.Lazy<IProductSetupInitializer> setupConductorInitializer,
        IAppManagers appManagers,
        ISpeakerLinkGroupManager speakerLinkGroupManager,
        ISheetManager sheetManager,
        IAppServices appServices,
        System.Lazy<ISnackbarManager> snackbarManager)
    {
        // Stored but not read anywhere in this class.
        ChevronImage = ImageType.ChevronDown;

        PageTitle = FeatureResources.ProductControlSound;
        _soundManager = soundManager;
        _setupConductorInitializer = setupConductorInitializer;
        _appManagers = appManagers;
        _speakerLinkGroupManager = speakerLinkGroupManager;
        _sheetManager = sheetManager;
        _appServices = appServices;
        _snackbarManager = snackbarManager;

        // Each executor is bound to its Save method here, before the sliders below capture the
        // executors' ChangeValue as their value-changed commands.
        _enableLoudnessExecutor = new ThrottlingExecutor<bool>(SaveSoundModeLoudness, TimerDelayInMs, false, false);
        _enableFadeInExecutor = new ThrottlingExecutor<bool>(SaveFadeIn, TimerDelayInMs, false, false);
        _enableLowLatencyLineInExecutor = new ThrottlingExecutor<bool>(SaveLowLatencyLineIn, TimerDelayInMs, false, false);
        _enableBalanceExecutor = new ThrottlingExecutor<int>(SaveBalance, TimerDelayInMs, false, false);
        _volumeExecutor = new ThrottlingExecutor<int>(SaveProductSoundInfo, TimerDelayInMs, false, false);
        _bassExecutor = new ThrottlingExecutor<int>(SaveBassAdjustment, TimerDelayInMs, false, false);
        _trebleExecutor = new ThrottlingExecutor<int>(SaveTrebleAdjustment, TimerDelayInMs, false, false);

        // Hidden until OnDerivedLoadAsync confirms stereo pair support.
        StereoPairCell = new CommandActionCellViewModel(
            FeatureResources.GeneralStereoPair,
            new GuardedRelayCommand(StereoPairButtonAction, 1000),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        // Left visible here; OnViewInitializedAsync sets its visibility from the room compensation
        // capability.
        RoomCompensationCell = new CommandActionCellViewModel(
            FeatureResources.GeneralRoomCompensation,
            new RelayCommand(RoomCompensationButton),
            ImageType.Chevron,
            isChevronVisible: true
        );

        // Its InfoValue is filled by LoadDspFiltersAsync with the translated name of the active
        // DSP filter.
        DRATEDEXPlacementCell = new CommandActionCellViewModel(
            FeatureResources.RoomCompensationNewPlacementTitle,
            new RelayCommand(OpenPositionSelection),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        // Tapping it opens a select list (ConstructLineInMenuInfo). LoadLineInStatusAsync and the
        // line-in save paths write the chosen sensitivity's display text into its InfoValue.
        LineInSensitivityCell = new CommandActionCellViewModel(
            FeatureResources.ProductcontrolSoundLineInSensitivityLabel,
            new RelayCommand(ConstructLineInMenuInfo),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        // Navigates straight to the fake connected speakers page. ConnectedSpeakersCell below goes
        // through the setup initializer instead.
        FakeConnectedSpeakersCell = new CommandActionCellViewModel(
            FeatureResources.GeneralConnectedSpeakers,
            new Command(NavigateToFakeConnectedSpeakers),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        ConnectedSpeakersCell = new CommandActionCellViewModel(
            FeatureResources.GeneralConnectedSpeakers,
            new Command(NavigateToConnectedSpeakers),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        ListeningPositionCell = new CommandActionCellViewModel(
            FeatureResources.GeneralListeningPositions,
            new Command(NavigateToListeningPositions),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        SpeakerConnectionCell = new CommandActionCellViewModel(
            FeatureResources.WirelessPowerLinkTitle,
            new Command(NavigateToWirelessPowerLink),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        SourcesCell = new CommandActionCellViewModel(
            FeatureResources.SourcesLabel,
            new RelayCommand(() => NavigateToSourceList()),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        SignalInfo = new CommandActionCellViewModel(
            FeatureResources.SoundInfoLabel,
            new RelayCommand(() => NavigateToInputSignal()),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };

        AudioQuality = new CommandActionCellViewModel(
            FeatureResources.StereoPairSettingsAudioQuality,
            new RelayCommand(() => NavigateToAudioQuality()),
            isChevronVisible: true)
        {
            IsVisible = false
        };


        FadeInSwitchCell = new SwitchActionCellViewModel(FeatureResources.ProductControlSoundFadeIn, false)
        {
            IsVisible = false
        };

        LoudnessSwitchCell = new SwitchActionCellViewModel(FeatureResources.ProductControlSoundLoudness, false)
        {
            IsVisible = false
        };

        LowLatencyLineInSwitchCell = new SwitchActionCellViewModel(FeatureResources.LineInLowLatency, false)
        {
            IsVisible = false
        };

        // Default volume slider, range 0 to 60. It shares _volumeExecutor with the maximum slider
        // because SaveProductSoundInfo ignores the value passed in and reads both sliders.
        DefaultVolumeSliderViewModel = new FloatingSliderViewModel(
            FeatureResources.ProductSoundDefaultLabel,
            0,
            60,
            0)
        {
            UpdateOnSlide = true,
            ValueChangedCommand = new Command<int>(_volumeExecutor.ChangeValue) ,
        };

        // The 100 maximum here is replaced in OnViewInitializedAsync by 100 or 90, depending on
        // whether the product type supports Mozart.
        MaxVolumeSliderViewModel = new FloatingSliderViewModel(
            FeatureResources.ProductSoundMaxLabel,
            20,
            100,
            0)
        {
            UpdateOnSlide = true,
            ValueChangedCommand = new Command<int>(_volumeExecutor.ChangeValue),
        };

        // Balance runs from -10 to 10 with 0 as centre. Changes go to SaveBalance, which writes
        // only to the primary product.
        BalanceSliderViewModel = new SettingSliderViewModel(
            FeatureResources.ProductSoundBalanceLabel,
            -10,
            10,
            0)
        {
            IsVisible = false,
            UpdateOnSlide = true,
            ValueChangedCommand = new Command<int>(_enableBalanceExecutor.ChangeValue)
        };

        // The -1 to 1 range is replaced by LoadTrebleAndBassAsync with the range reported by the
        // product.
        TrebleSliderViewModel = new SettingSliderViewModel(
            FeatureResources.ProductControlSoundTreble,
            -1,
            1,
            0)
        {
            IsVisible = false,
            UpdateOnSlide = true,
            ValueChangedCommand = new Command<int>(_trebleExecutor.ChangeValue)
        };

        BassSliderViewModel = new SettingSliderViewModel(
            FeatureResources.ProductControlSoundBass,
            -1,
            1,
            0)
        {
            IsVisible = false,
            UpdateOnSlide = true,
            ValueChangedCommand = new Command<int>(_bassExecutor.ChangeValue)
        };

        // Toggling runs OnToggleMultiroom. The loaded value is set through
        // SetValueWithoutInvokingChanges in LoadMultiroomData.
        AllowMultiroom = new SwitchActionCellViewModel(FeatureResources.AllowMultiroom)
        {
            IsVisible = false,
            ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(OnToggleMultiroom)
        };

        AllowAirplayInMultiroom = new SwitchActionCellViewModel(FeatureResources.AllowMultiroomWithAirPlay)
        {
            IsVisible = false,
            ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(OnToggleAirplayInMultiroom)
        };

        // Enabled or disabled together with AllowAirplayInMultiroom, following the AllowMultiroom
        // value.
        MultiroomLatencyCell = new CommandActionCellViewModel(
            FeatureResources.ProductInfoLatencyLabel,
            new Command(NavigateToMultiroomLatency),
            ImageType.Chevron,
            isChevronVisible: true
        )
        {
            IsVisible = false
        };
    }

    public override bool UseBigTitle => true;

    public CommandActionCellViewModel StereoPairCell { get; }
    public CommandActionCellViewModel RoomCompensationCell { get; }
    public CommandActionCellViewModel DRATEDEXPlacementCell { get; }
    public CommandActionCellViewModel LineInSensitivityCell { get; }
    public CommandActionCellViewModel FakeConnectedSpeakersCell { get; }
    public CommandActionCellViewModel ConnectedSpeakersCell { get; }
    public CommandActionCellViewModel ListeningPositionCell { get; }
    public CommandActionCellViewModel SpeakerConnectionCell { get; }
    public CommandActionCellViewModel SourcesCell { get; }
    public CommandActionCellViewModel SignalInfo { get; }
    public CommandActionCellViewModel AudioQuality { get; }

    public SwitchActionCellViewModel FadeInSwitchCell { get; }
    public SwitchActionCellViewModel LoudnessSwitchCell { get; }
    public SwitchActionCellViewModel LowLatencyLineInSwitchCell { get; }

    public FloatingSliderViewModel DefaultVolumeSliderViewModel { get; }
    public FloatingSliderViewModel MaxVolumeSliderViewModel { get; }
    public SettingSliderViewModel BalanceSliderViewModel { get; }
    public SettingSliderViewModel TrebleSliderViewModel { get; }
    public SettingSliderViewModel BassSliderViewModel { get; }

    public SwitchActionCellViewModel AllowMultiroom { get; }
    public SwitchActionCellViewModel AllowAirplayInMultiroom { get; }
    public CommandActionCellViewModel MultiroomLatencyCell { get; }

    public string AllowMultiroomDescription => FeatureResources.AllowMultiroomDescription;
    public string AllowAirplayMultiroomDescription => FeatureResources.AllowMultiroomWithAirPlayDescription;
    public string PlaybackTitle => FeatureResources.GeneralPlayback;
    public string VolumeTitle => FeatureResources.GeneralVolume;
    public string EqualizerTitle => FeatureResources.PageTitleSoundEqualizer;
    public string MultiroomTitle => FeatureResources.PageTitleMultiroom;
    public string SourceSettingsTitle => FeatureResources.SourceDependentSoundSettings;
    public string YourSetupTitle => FeatureResources.GeneralYourSetup;

    public string LoudnessDescription => FeatureResources.ProductControlSoundLoudnessDescription;
    public string LowLatencyLineInDescription => FeatureResources.LineInLowLatencyDescription;
    public string RoomCompensationDescription => FeatureResources.RoomCompensationDescription;

    public ProductInfo ProductInfo
    {
        get => _productInfo;
        private set
        {
            _productInfo = value;
            RaisePropertyChanged("ProductInfo");
        }
    }

    public bool SpinnerEnabled
    {
        get => _spinnerEnabled;
        set => Set(ref _spinnerEnabled, value);
    }

    /// <summary>
    /// Computed from cell visibility, so bindings only refresh when
    /// RaisePropertyChanged("YourSetupVisible") is called after those cells change. The four
    /// section flags below work the same way.
    /// </summary>
    public bool YourSetupVisible =>
        StereoPairCell.IsVisible ||
        ConnectedSpeakersCell.IsVisible ||
        ListeningPositionCell.IsVisible ||
        FakeConnectedSpeakersCell.IsVisible ||
        SpeakerConnectionCell.IsVisible;

    public bool MultiroomVisible =>
        MultiroomLatencyCell.IsVisible ||
        AllowMultiroom.IsVisible ||
        AllowAirplayInMultiroom.IsVisible;

    public bool EqualizerVisible =>
        TrebleSliderViewModel.IsVisible ||
        BassSliderViewModel.IsVisible;

    public bool SourceSettingVisible =>
        SourcesCell.IsVisible ||
        SignalInfo.IsVisible;

    /// <summary>
    /// The setter writes to the device in the background only when the value actually changes.
    /// ConstructLineInMenuInfo assigns it; the loaders bypass it through _sensitivity.
    /// </summary>
    public LineInSensitivity Sensitivity
    {
        get => _sensitivity;
        private set
        {
            if (Set(ref _sensitivity, value))
            {
                BackgroundTask.RunNonBlocking(SetLineInSensitivity(_sensitivity));
            }
        }
    }

    public bool EnableLoudnessControl
    {
        get => _enabledLoudnessLoudnessControl;
        set => Set(ref _enabledLoudnessLoudnessControl, value);
    }

    public ImageType ChevronImage { get; }
    private ISoundManager SoundManager => _soundManager.Value;
    private IProductSetupInitializer SetupConductorInitializer => _setupConductorInitializer.Value;

    /// <summary>
    /// Runs inside a loading scope. The loaders are started in order but awaited together, so their
    /// device calls overlap. Any exception, including a missing parameter key or a failing loader
    /// rethrown by Task.WhenAll, ends in the catch block with a connection warning.
    /// </summary>
    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        using (PageLoader.CreateLoadingScope())
        {
            try
            {
                _firstTimeRun = true;
                string key = parameters[ParameterKey];
                _product = _appManagers.ProductList.ResolveByJabberId(key);

                if (_product != null)
                {
                    ProductInfo = _product.ProductInfo;
                    // Example: a Mozart product gets a maximum slider up to 100; any other type,
                    // or a null product type, gets 90.
                    MaxVolumeSliderViewModel.MaxValue = _product.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true ? 100 : 90;
                    // The room compensation cell is shown only for FullSetup or IndividualSpeaker;
                    // any other value or a null product type hides it.
                    RoomCompensationCell.IsVisible = _product.ProductType?.Capabilities.SetupCapabilities.SupportsRoomCompensation is RoomCompensationType.FullSetup or RoomCompensationType.IndividualSpeaker;

                    var source = await (_product.Sources.GetActiveSourceAsync());
                    // Loudness control is disabled only when the active source is Mozart or
                    // AirPlay and the product is playing. A null source, or either condition
                    // alone, keeps it enabled; the notification below tells the user when it is
                    // disabled.
                    EnableLoudnessControl = !(source is { SourceType: SourceType.Mozart or SourceType.Airplay } &&
                       _product.IsPlaying);

                    if (!EnableLoudnessControl)
                    {
                        _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.DisabledToastMessageLoudness, NotificationType.Info, CooldownDuration.None));
                    }

                    // Reset here. LoadDspFiltersAsync sets it back to true once a filter list is
                    // read.
                    SpinnerEnabled = false;

                    List<Task> tasks = new List<Task>();
                    var capabilities = _product.ProductType?.Capabilities;

                    // GVA products without Mozart hide the maximum slider and show the default
                    // slider only if the capability allows it. Both branches load the current
                    // volume settings.
                    if (capabilities?.TypeCapabilities.IsGvaProduct == true && capabilities?.TypeCapabilities.SupportsMozart == false)
                    {
                        MaxVolumeSliderViewModel.IsVisible = false;
                        DefaultVolumeSliderViewModel.IsVisible = capabilities.SoundCapabilities.SupportsDefaultVolumeAdjustment;
                        tasks.Add(LoadProductSoundInfoAsync());
                    }
                    else
                    {
                        MaxVolumeSliderViewModel.IsVisible = true;
                        DefaultVolumeSliderViewModel.IsVisible = true;
                        tasks.Add(LoadProductSoundInfoAsync());
                    }

                    // Balance support is checked through a delegate with the product's software
                    // version. When ProductInfo is null, an empty Version is passed in.
                    if (capabilities?.SoundCapabilities.SupportsLRBalance.Invoke(_product.ProductInfo?.ProductSoftwareVersion() ?? new Version()) == true)
                    {
                        BalanceSliderViewModel.IsVisible = true;
                        tasks.Add(LoadBalanceInfoAsync());
                    }

                    if (capabilities?.SoundCapabilities.SupportsSoundDspFilter == true)
                    {
                        DRATEDEXPlacementCell.IsVisible = true;
                        tasks.Add(LoadDspFiltersAsync());
                    }

                    if (capabilities?.SoundCapabilities.SupportsLoudness == true)
                    {
                        LoudnessSwitchCell.IsVisible = true;
                        tasks.Add(LoadLoudnessAsync());
                    }

                    // Line-in needs _productInfo because the low-latency switch is gated on the
                    // product's software version.
                    if (capabilities?.SoundCapabilities.SupportsLineInSensitivity == true && _productInfo != null)
                    {
                        LineInSensitivityCell.IsVisible = true;
                        if (capabilities.SoundCapabilities.SupportsLowLatencyLineIn(_productInfo.ProductSoftwareVersion()))
                        {
                            LowLatencyLineInSwitchCell.IsVisible = true;
                        }
                        tasks.Add(LoadLineInStatusAsync());
                    }

                    if (capabilities?.SoundCapabilities.SupportsFadeIn == true)
                    {
                        FadeInSwitchCell.IsVisible = true;
                        tasks.Add(LoadFadeInAsync());
                    }

                    if (capabilities?.SoundCapabilities.SupportsSoundAdjustment == true)
                    {
                        TrebleSliderViewModel.IsVisible = true;
                        BassSliderViewModel.IsVisible = true;
                        tasks.Add(LoadTrebleAndBassAsync());
                    }

                    if (capabilities?.SetupCapabilities.CanSetProductImageAsExternalSpeakers == true)
                    {
                        FakeConnectedSpeakersCell.IsVisible = true;
                    }

                    if (capabilities?.SetupCapabilities.SupportsExternalSpeakers == true)
                    {
                        ConnectedSpeakersCell.IsVisible = true;
                    }

                    if (capabilities?.SetupCapabilities.SupportsListeningPositions == true)
                    {
                        ListeningPositionCell.IsVisible = true;
                    }

                    if (capabilities?.TypeCapabilities.SupportsMozart == true
                        || capabilities?.BnrCapabilities.SupportsSourceEditing == true)
                    {
                        SourcesCell.IsVisible = true;
                    }

                    if (capabilities?.BnrCapabilities.SupportsSoundInfo == true)
                    {
                        SignalInfo.IsVisible = true;
                    }

                    if (_product.ProductInfo?.IsInPair == true)
                    {
                        AudioQuality.IsVisible = true;
                    }

                    // Multiroom data is loaded with RunNonBlocking and is not added to tasks, so
                    // the loading scope can close before it finishes.
                    if (capabilities?.TypeCapabilities.HasLatencyOption(_product?.ProductInfo) == true)
                    {
                        MultiroomLatencyCell.IsVisible = true;
                        AllowMultiroom.IsVisible = true;
                        AllowAirplayInMultiroom.IsVisible = true;
                        BackgroundTask.RunNonBlocking(LoadMultiroomData());
                    }

                    if (capabilities is
                    {
                        SoundCapabilities: { SupportsWISAAsSecondary: true, SupportsPowerLink: true }
                    })
                    {
                        SpeakerConnectionCell.IsVisible = true;
                    }

                    // The delay runs alongside the loaders, so the loading scope lasts at least
                    // TimerDelayInMs. When the loaders take longer, the wait equals the slowest of
                    // them.
                    tasks.Add(Task.Delay(TimerDelayInMs));
                    await Task.WhenAll(tasks);

                    // The section flags are raised only after every loader has set its cells'
                    // visibility and values.
                    RaisePropertyChanged("MultiroomVisible");
                    RaisePropertyChanged("EqualizerVisible");
                    RaisePropertyChanged("YourSetupVisible");
                    RaisePropertyChanged("SourceSettingVisible");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "An error occurred while retrieving the product information");
                _appManagers.NotificationManager.ShowNotification(
                    new NotificationMessage(FeatureResources.GeneralErrorIsTheConnectionToTheSpeakerOK, NotificationType.Warning, CooldownDuration.TenSeconds));
            }
        }
    }

    /// <summary>
    /// Runs on each page load. Switch handlers are attached here and detached in
    /// OnDerivedUnloadAsync, so loader writes while the page is not loaded do not reach the
    /// executors.
    /// </summary>
    protected override async Task OnDerivedLoadAsync()
    {
        FadeInSwitchCell.ValueChanged += OnFadeInValueChanged;
        LoudnessSwitchCell.ValueChanged += OnLoudnessValueChanged;
        LowLatencyLineInSwitchCell.ValueChanged += OnLowLatencyValueChanged;

        // On later loads the placement info is read again. On the first load,
        // OnViewInitializedAsync has already loaded it.
        if (!_firstTimeRun)
        {
            BackgroundTask.RunNonBlocking(LoadDspFiltersAsync());
        }

        // Uses the raw SoftwareVersion string. The comparison below is against
        // _minimumSoftwareVersionForStereoPair, unless the product type is S58.
        Version.TryParse(_product?.ProductInfo?.SoftwareVersion, out Version softwareVersion);

        if (_product != null &&
            _product.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair == true &&
            (_product.ProductType == ProductTypeFactory.AllProducts.S58 || softwareVersion >= _minimumSoftwareVersionForStereoPair))
        {
            StereoPairCell.IsVisible = true;
            // Pair state is read each time the page loads, so StereoPairButtonAction follows the
            // latest state.
            _isSpeakerPaired = await _product.SpeakerLink.IsInPairAsync();
            RaisePropertyChanged("YourSetupVisible");
        }

        _firstTimeRun = false;
    }

    protected override Task OnDerivedUnloadAsync()
    {
        FadeInSwitchCell.ValueChanged -= OnFadeInValueChanged;
        LoudnessSwitchCell.ValueChanged -= OnLoudnessValueChanged;
        LowLatencyLineInSwitchCell.ValueChanged -= OnLowLatencyValueChanged;
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// These handlers ignore the event argument and pass the cell's current Value to the throttled
    /// executor.
    /// </summary>
    private void OnFadeInValueChanged(object sender, bool e) =>
        _enableFadeInExecutor.ChangeValue(FadeInSwitchCell.Value);

    private void OnLoudnessValueChanged(object sender, bool e) =>
        _enableLoudnessExecutor.ChangeValue(LoudnessSwitchCell.Value);

    private void OnLowLatencyValueChanged(object sender, bool e) =>
        _enableLowLatencyLineInExecutor.ChangeValue(LowLatencyLineInSwitchCell.Value);

    /// <summary>
    /// Does nothing when the product or its Volume is null. Settings that are null or not IsValid
    /// send the user back one page instead of showing the sliders.
    /// </summary>
    private async Task LoadProductSoundInfoAsync()
    {
        if (_product?.Volume != null)
        {
            _volumeInfo = await _product.Volume.GetVolumeSettingsAsync();

            if (_volumeInfo != null && _volumeInfo.IsValid)
            {
                MaxVolumeSliderViewModel.Value = _volumeInfo.MaximumLevel;
                DefaultVolumeSliderViewModel.Value = _volumeInfo.DefaultLevel;
                // Clamps the default to the maximum after loading. Example: maximum 40 and default
                // 50 shows default 40.
                GetDefaultMaxVolume();
            }
            else
            {
                _appServices.Navigation.GoBack(1);
            }
        }
    }

    /// <summary>
    /// Balance comes from the active sound mode of the product's sound mode setup. A null mode
    /// leaves the slider at 0.
    /// </summary>
    private async Task LoadBalanceInfoAsync()
    {
        var zone = await SoundManager.GetSoundModeSetup(_product).GetActiveSoundModeAsync();
        if (zone != null)
        {
            BalanceSliderViewModel.Value = zone.Balance;
        }
    }

    /// <summary>
    /// The int argument from the executor is ignored. The default is first clamped to the maximum,
    /// then both slider values are sent together. Example: maximum 35, default 45 sends 35/35. An
    /// invalid object, a false result from the update or an exception each log a warning and show
    /// the connection notification.
    /// </summary>
    private async void SaveProductSoundInfo(int value)
    {
        GetDefaultMaxVolume();

        _volumeInfo = new VolumeSettings()
        {
            MaximumLevel = MaxVolumeSliderViewModel.Value,
            DefaultLevel = DefaultVolumeSliderViewModel.Value
        };

        try
        {
            if (_volumeInfo?.IsValid == true && _product != null)
            {
                if (!await _product.Volume.UpdateVolumeSettingsAsync(_volumeInfo))
                {
                    _logger.Warn("Could not modify volume settings for product: " + _product?.ProductType?.TypeName);
                    _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralErrorIsTheConnectionToTheSpeakerOK, NotificationType.Warning, CooldownDuration.TenSeconds));
                }
            }
            else
            {
                _logger.Warn("Could not modify volume settings for product: " + _product?.ProductType?.TypeName);
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralErrorIsTheConnectionToTheSpeakerOK, NotificationType.Warning, CooldownDuration.TenSeconds));
            }
        }
        catch
        {
            _logger.Warn("Could not modify volume settings for product: " + _product?.ProductType?.TypeName);
            _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralErrorIsTheConnectionToTheSpeakerOK, NotificationType.Warning, CooldownDuration.TenSeconds));
        }
    }

    /// <summary>
    /// Picks the first active filter's translated name. When no filter is active, FirstOrDefault
    /// gives null and the placement info is cleared. A null setup or null filter list leaves
    /// everything unchanged.
    /// </summary>
    private async Task LoadDspFiltersAsync()
    {
        ISoundDspFilterSetup soundDspSetup = SoundManager.GetSoundDspFilterSetup(_product);
        if (soundDspSetup != null)
        {
            DspFilterList dsp = await soundDspSetup.GetSoundDspFiltersAsync();

            if (dsp?.DspFilters != null)
            {
                SpinnerEnabled = true;
                DRATEDEXPlacementCell.InfoValue = dsp.DspFilters.Where(x => x.Active)
                    .Select(x => SoundDspFilterMapper.GetTranslatedName(x.FriendlyName)).FirstOrDefault();
            }
        }
    }

    /// <summary>
    /// Stores the adjustments in _adjustmentSettings for LoadFadeInAsync. A null result turns the
    /// switch off.
    /// </summary>
    private async Task LoadLoudnessAsync()
    {
        if (_product != null)
        {
            _adjustmentSettings = await _product.Sound.GetSoundAdjustmentsAsync();
            LoudnessSwitchCell.Value = _adjustmentSettings?.Loudness ?? false;
        }
    }

    private async Task SaveSoundModeLoudness(bool loudness)
    {
        if (_product != null)
        {
            await _product.Sound.SetLoudnessAsync(loudness);

            // The setting is copied to the stereo-pair secondaries only after the primary write
            // completes. A failed write is logged by the throttling executor that runs this.
            if (_product?.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair == true)
            {
                var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
                var tasks = secondaries.Select(p => p.Sound.SetLoudnessAsync(loudness));
                await Task.WhenAll(tasks);
            }
        }
    }

    /// <summary>
    /// Writes fade-in to the primary first, then to each stereo-pair secondary when the type
    /// supports Mozart stereo pairs, waiting for all secondaries together.
    /// </summary>
    private async Task SaveFadeIn(bool fadeInEnabled)
    {
        if (_product != null)
        {
            await _product.Sound.SetFadeInAsync(fadeInEnabled);

            if (_product?.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair == true)
            {
                var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
                var tasks = secondaries.Select(p => p.Sound.SetFadeInAsync(fadeInEnabled));
                await Task.WhenAll(tasks);
            }
        }
    }

    /// <summary>
    /// Sends the new low-latency flag together with the current Sensitivity, so one write changes
    /// one field without resetting the other. Unlike the other save methods, the copy to
    /// secondaries here depends on line-in sensitivity support, not stereo pair support.
    /// </summary>
    private async Task SaveLowLatencyLineIn(bool lowLatencyActive)
    {
        if (_product?.Volume != null)
        {
            var setup = new LineInSettings()
            {
                DelayBypass = lowLatencyActive,
                LineinSensitivity = Sensitivity
            };

            await _product.Volume.SetLineInSettingsAsync(setup);
            LowLatencyLineInSwitchCell.Value = lowLatencyActive;

            if (_product?.ProductType?.Capabilities.SoundCapabilities.SupportsLineInSensitivity == true)
            {
                var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
                var tasks = secondaries.Select(p => p.Volume.SetLineInSettingsAsync(setup));
                await Task.WhenAll(tasks);
                // Refreshes the sensitivity text only on this secondaries path.
                LineInSensitivityCell.InfoValue = Convert(_sensitivity);
            }
        }
    }

    /// <summary>
    /// Balance is written only to the primary; no secondaries are updated.
    /// </summary>
    private async Task SaveBalance(int balance)
    {
        if (_product != null)
        {
            await _product.Sound.SetBalanceAsync(balance);
        }
    }

    /// <summary>
    /// async void: an exception thrown by the initializer here is not observed by the caller.
    /// </summary>
    private async void OpenPositionSelection() =>
        await SetupConductorInitializer.InitializeSpeakerPositionAsync(_product);

    /// <summary>
    /// Paired speakers open the edit page; unpaired ones start the stereo pair setup flow.
    /// </summary>
    private void StereoPairButtonAction()
    {
        if (_isSpeakerPaired)
        {
            EditStereoPair();
        }
        else
        {
            NavigateToStereoPairMozart();
        }
    }

    /// <summary>
    /// The sensitivity goes into _sensitivity, not Sensitivity, so loading does not write the same
    /// value back to the device.
    /// </summary>
    private async Task LoadLineInStatusAsync()
    {
        if (_product?.Volume != null)
        {
            LineInSettings result = await _product.Volume.GetLineInSettingsAsync();
            LineInSensitivityCell.InfoValue = Convert(result.LineinSensitivity);
            _sensitivity = result.LineinSensitivity;

            if (_product is { ProductType: not null, ProductInfo: not null } &&
                _product.ProductType.Capabilities.SoundCapabilities.SupportsLowLatencyLineIn(_product.ProductInfo.ProductSoftwareVersion()))
            {
                // The switch is set without invoking changes, so the loaded value does not start a
                // SaveLowLatencyLineIn call through the executor.
                LowLatencyLineInSwitchCell.SetValueWithoutInvokingChanges(result?.DelayBypass ?? false);
            }
        }
    }

    /// <summary>
    /// Options are listed High, Medium, Low, Disabled, with the cell's current text preselected.
    /// The returned text is mapped back through Convert(string), and assigning Sensitivity writes
    /// to the device only if the result differs.
    /// </summary>
    private async void ConstructLineInMenuInfo()
    {
        List<string> items = new List<string>()
        {
            Convert(LineInSensitivity.High),
            Convert(LineInSensitivity.Medium),
            Convert(LineInSensitivity.Low),
            Convert(LineInSensitivity.Disabled)
        };

        Sensitivity = Convert(await _sheetManager.DisplaySelectListAsync(LineInSensitivityCell.Title, items, LineInSensitivityCell.InfoValue));
    }

    /// <summary>
    /// Runs in the background from the Sensitivity setter. _sensitivity is updated even when the
    /// product or Volume is null, while the cell text changes only after a successful write.
    /// Exceptions are logged, not rethrown.
    /// </summary>
    private async Task SetLineInSensitivity(LineInSensitivity sensitivity)
    {
        try
        {
            // The low-latency flag (DelayBypass) is sent with the switch's current value.
            LineInSettings setup = new LineInSettings()
            {
                DelayBypass = LowLatencyLineInSwitchCell.Value,
                LineinSensitivity = sensitivity
            };

            _sensitivity = sensitivity;

            if (_product?.Volume != null)
            {
                await _product.Volume.SetLineInSettingsAsync(setup);
                LineInSensitivityCell.InfoValue = Convert(sensitivity);
            }
        }
        catch (Exception ex)
        {
            _logger.Warn($"Not able to set line in settings {ex}");
        }
    }

    /// <summary>
    /// Reuses the adjustments loaded by LoadLoudnessAsync when they are already set; otherwise it
    /// fetches them. Missing settings turn the switch off.
    /// </summary>
    private async Task LoadFadeInAsync()
    {
        if (_adjustmentSettings == null && _product != null)
        {
            _adjustmentSettings = await _product.Sound.GetSoundAdjustmentsAsync();
        }

        FadeInSwitchCell.Value = _adjustmentSettings?.FadeIn ?? false;
    }

    /// <summary>
    /// Products with Mozart listening modes take bass and treble from listening-mode features.
    /// Others use sound adjustments, falling back to a -1 to 1 range and a value of 0 for each
    /// missing part.
    /// </summary>
    private async Task LoadTrebleAndBassAsync()
    {
        if (_product != null)
        {
            if (_product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(_product.ProductInfo.ProductSoftwareVersion()))
            {
                await SetRangesAndValueFromProductAsync();
            }
            else
            {
                var settings = await _product.Sound.GetSoundAdjustmentsAsync();

                BassSliderViewModel.MinValue = settings.Bass?.Min ?? -1;
                BassSliderViewModel.MaxValue = settings.Bass?.Max ?? 1;
                BassSliderViewModel.Value = settings.Bass?.Current ?? 0;
                TrebleSliderViewModel.MinValue = settings.Treble?.Min ?? -1;
                TrebleSliderViewModel.MaxValue = settings.Treble?.Max ?? 1;
                TrebleSliderViewModel.Value = settings.Treble?.Current ?? 0;
            }
        }
    }

    /// <summary>
    /// Looks for int features named exactly "bass" and "treble" with a non-empty range. Example:
    /// range {-6, -3, 0, 3, 6} gives minimum -6 and maximum 6. A feature that is missing, not
    /// int-typed or has an empty range leaves its slider unchanged.
    /// </summary>
    private async Task SetRangesAndValueFromProductAsync()
    {
        if (_product != null)
        {
            var settings = await _product.ListeningMode.GetListeningModeFeatureSettingsAsync();

            if (settings != null)
            {
                if (settings.FirstOrDefault(x => x.Name == "bass") is ListeningModeFeatureSettings<int> bass && bass.Range.Any())
                {
                    BassSliderViewModel.Value = bass.Value;
                    BassSliderViewModel.MinValue = bass.Range.Min();
                    BassSliderViewModel.MaxValue = bass.Range.Max();
                }

                if (settings.FirstOrDefault(x => x.Name == "treble") is ListeningModeFeatureSettings<int> treble && treble.Range.Any())
                {
                    TrebleSliderViewModel.Value = treble.Value;
                    TrebleSliderViewModel.MinValue = treble.Range.Min();
                    TrebleSliderViewModel.MaxValue = treble.Range.Max();
                }
            }
        }
    }

    /// <summary>
    /// Keeps the default no higher than the maximum. Example: maximum 30, default 45 becomes 30;
    /// equal or lower defaults are left alone.
    /// </summary>
    private void GetDefaultMaxVolume()
    {
        if (MaxVolumeSliderViewModel.Value < DefaultVolumeSliderViewModel.Value)
        {
            DefaultVolumeSliderViewModel.Value = MaxVolumeSliderViewModel.Value;
        }
    }

    /// <summary>
    /// The same pattern as SaveFadeIn: the primary first, then every stereo-pair secondary
    /// concurrently.
    /// </summary>
    private async Task SaveBassAdjustment(int bass)
    {
        if (_product != null)
        {
            await _product.Sound.SetBassAsync(bass);

            if (_product.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair == true)
            {
                var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
                var tasks = secondaries.Select(p => p.Sound.SetBassAsync(bass));
                await Task.WhenAll(tasks);
            }
        }
    }

    private async Task SaveTrebleAdjustment(int treble)
    {
        if (_product != null)
        {
            await _product.Sound.SetTrebleAsync(treble);

            if (_product.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair == true)
            {
                var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
                var tasks = secondaries.Select(p => p.Sound.SetTrebleAsync(treble));
                await Task.WhenAll(tasks);
            }
        }
    }

    /// <summary>
    /// Runs under a loading scope. On success the AirPlay value is reloaded and the dependent cells
    /// follow the switch. On failure the message is chosen from AllowMultiroom.Value, then the
    /// switch is forced off and both dependents are disabled, whichever direction failed.
    /// </summary>
    private async void OnToggleMultiroom(SwitchActionCellViewModel cellVM)
    {
        if (_product != null && cellVM != null)
        {
            using (PageLoader.CreateLoadingScope())
            {
                var success = await _product.Multiroom.SetIsDranolorEnabledAsync(cellVM.Value);

                if (success)
                {
                    await LoadDataIfEnabledAsync();

                    MultiroomLatencyCell.IsEnabled = cellVM.Value;
                    AllowAirplayInMultiroom.IsEnabled = cellVM.Value;
                }
                else
                {
                    var message = AllowMultiroom.Value ? FeatureResources.GeneralFailedToEnable : FeatureResources.GeneralFailedToDisable;
                    DisplayErrorNotification(message);

                    cellVM.Value = false;
                    MultiroomLatencyCell.IsEnabled = false;
                    AllowAirplayInMultiroom.IsEnabled = false;
                }
            }
        }
    }

    /// <summary>
    /// On failure the message is chosen from the requested value and the switch is forced off.
    /// Success leaves the switch as the user set it.
    /// </summary>
    private async void OnToggleAirplayInMultiroom(SwitchActionCellViewModel cellVM)
    {
        if (_product != null && cellVM != null)
        {
            var success = await _product.Multiroom.SetAirplayAsync(cellVM.Value);

            if (!success)
            {
                var message = cellVM.Value ? FeatureResources.GeneralFailedToEnable : FeatureResources.GeneralFailedToDisable;
                DisplayErrorNotification(message);

                cellVM.Value = false;
            }
        }
    }

    /// <summary>
    /// Reads the multiroom flag and sets the switch through SetValueWithoutInvokingChanges, not
    /// Value. The dependent cells follow it, and AirPlay is read only when the flag is on.
    /// </summary>
    private async Task LoadMultiroomData()
    {
        if (_product != null)
        {
            AllowMultiroom.SetValueWithoutInvokingChanges(await _product.Multiroom.GetIsDranolorEnabledAsync());
            MultiroomLatencyCell.IsEnabled = AllowMultiroom.Value;
            AllowAirplayInMultiroom.IsEnabled = AllowMultiroom.Value;

            await LoadDataIfEnabledAsync();
        }
    }

    /// <summary>
    /// When multiroom is off, the AirPlay switch keeps its previous value.
    /// </summary>
    private async Task LoadDataIfEnabledAsync()
    {
        if (_product != null && AllowMultiroom.Value)
        {
            AllowAirplayInMultiroom.SetValueWithoutInvokingChanges(await _product.Multiroom.GetAirplayAsync());
        }
    }

    /// <summary>
    /// Null or empty text shows nothing. The snackbar is given the product's info.
    /// </summary>
    private async void DisplayErrorNotification(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            await _snackbarManager.Value.DisplaySnackbarAsync(new AppSnackbarViewModel(text, false, _product?.ProductInfo));
        }
    }

    private async void NavigateToStereoPairMozart() =>
        await SetupConductorInitializer.InitializeProductStereoPairAsync(_product);

    private async void RoomCompensationButton() =>
        await SetupConductorInitializer.InitializeRoomCompensationAsync(_product);

    private void EditStereoPair() =>
        _appServices.Navigation.NavigateToStereoPairMozartEditPairPage(_product?.ProductInfo.JabberId);

    private void NavigateToFakeConnectedSpeakers() =>
        _appServices.Navigation.NavigateToFakeConnectedSpeakers(_product?.ProductInfo?.JabberId);

    /// <summary>
    /// Connected speakers start the setup initializer's identification flow with NormalSetup; the
    /// result is not awaited.
    /// </summary>
    private void NavigateToConnectedSpeakers() =>
        SetupConductorInitializer.InitializeWisaPowerLinkSpeakerIdentificationFromSettingsAsync(_product, SetupStartType.NormalSetup);

    /// <summary>
    /// Listening positions are addressed by serial, while the other navigation methods pass the
    /// JabberId.
    /// </summary>
    private void NavigateToListeningPositions() =>
        _appServices.Navigation.NavigateToListeningPositionList(_product?.ProductInfo.Serial);

    private void NavigateToSourceList()
        => _appServices.Navigation.NavigateToSourceList(_product?.ProductInfo?.JabberId);

    private void NavigateToMultiroomLatency() =>
        _appServices.Navigation.NavigateToDranolorLatency(_product?.ProductInfo?.JabberId);

    /// <summary>
    /// Also passes whether the product type supports Mozart to the input signal view.
    /// </summary>
    private void NavigateToInputSignal() =>
        _appServices.Navigation.NavigateToInputSignalView(_product?.ProductInfo?.JabberId, _product?.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true);

    private async void NavigateToWirelessPowerLink() =>
        await SetupConductorInitializer.InitializeProductWirelessPowerLinkAsync(_product);

    private void NavigateToAudioQuality() =>
        _appServices.Navigation.NavigateToAudioQualitySettingsPage(_product?.ProductInfo?.JabberId);

    /// <summary>
    /// Maps each sensitivity to its localized label; any other value gives string.Empty.
    /// </summary>
    private string Convert(LineInSensitivity setting) =>
        setting switch
        {
            LineInSensitivity.Disabled => FeatureResources.GeneralDisabled,
            LineInSensitivity.High => FeatureResources.GeneralHigh,
            LineInSensitivity.Medium => FeatureResources.GeneralMedium,
            LineInSensitivity.Low => FeatureResources.GeneralLow,
            _ => string.Empty
        };
    /// <summary>
    /// Matches localized labels back to the enum. Unmatched text that equals the cell's current
    /// InfoValue returns _sensitivity. Other unmatched text is retried with InfoValue. Example: the
    /// sheet returns "x" while InfoValue shows the Medium label, so the second call returns Medium.
    /// If InfoValue itself matches nothing, that second call hits the InfoValue case and returns
    /// _sensitivity.
    /// </summary>
    private LineInSensitivity Convert(string setting) =>
    setting switch
    {
        string value when value == FeatureResources.GeneralDisabled => LineInSensitivity.Disabled,
        string value when value == FeatureResources.GeneralHigh => LineInSensitivity.High,
        string value when value == FeatureResources.GeneralMedium => LineInSensitivity.Medium,
        string value when value == FeatureResources.GeneralLow => LineInSensitivity.Low,
        _ when setting == LineInSensitivityCell.InfoValue => _sensitivity,
        _ => Convert(LineInSensitivityCell.InfoValue)
    };
}
