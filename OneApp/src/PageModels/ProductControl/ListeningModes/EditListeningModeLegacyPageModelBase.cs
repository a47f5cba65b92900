/*
 * Drives an edit page for one product's listening mode: it resolves the product from navigation
 * parameters, loads its current tone touch configuration, lets the view move an IxsaVex point and
 * a Z value, and offers save, reset and create-new actions. View edits arrive in unlimited space
 * through UnlimitedIxsaVex and UnlimitedZ, are mapped into the product's limits, stored in IxsaVex
 * and Z, and passed through a throttling executor to SaveToneTouch, which sends them to the
 * product. Changes reported by the tone touch manager come back through OnConfigurationChanged and
 * write the backing fields directly, so they are not sent back out. The subscription is added in
 * OnDerivedLoadAsync and removed in OnDerivedUnloadAsync. Subclasses adjust behaviour through the
 * virtual members: Direction, AdvancedSettingsChanged, SubscribeOnOriginal, the preset lookups and
 * the post-save hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.Products.ToneTouch;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;

namespace OneApp.PageModels.ProductControl.ListeningModes
{
    /// <summary>
    /// Abstract so that concrete pages can supply Direction, advanced-setting change tracking and
    /// product-side saving; the base class itself only saves presets through the tone touch
    /// manager.
    /// </summary>
    public abstract class EditListeningModeLegacyPageModelBase : FixedArchetypeModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("EditListeningModeLegacyPageModelBase");

        private readonly IProductList _productManager;

        private readonly IABToggleManager _abToggleManager;

        private readonly INavigationService _navigationService;

        private readonly IBuildTypeManager _buildTypeManager;

        private readonly IDialogService _dialogService;

        /// <summary>
        /// Throttles pushes to the product: each ChangeValue hands over the newest configuration,
        /// and SaveToneTouch is invoked with a 250 ms cooldown rather than on every drag step.
        /// </summary>
        private readonly ThrottlingExecutor<ToneTouchConfiguration> _updateToneTouch;

        public event EventHandler OnInitialized;

        /// <summary>
        /// Factory original of the current preset, looked up by DefaultName; it is the only source
        /// for UnlimitedOriginal.
        /// </summary>
        private ToneTouchPresets _originalPreset;

        /// <summary>
        /// Per product type limits. It is null until LoadProductSoundToneTouchInfoAsync runs, and
        /// until then the Unlimited properties read as the default point and 0.
        /// </summary>
        private ToneTouchLimiting _jalnoRoLimiting;

        private bool _pinchEnabled;

        private string _ixsaVexCoordinates;

        /// <summary>
        /// Held in limited (product) space, as is _z; the view only ever sees the unlimited
        /// conversions.
        /// </summary>
        private RalvinexPoint _toneTouch;

        private float _z;

        private bool _productIsInStereoPair;

        private const int CooldownDurationInMs = 250;

        /// <summary>
        /// Required navigation parameter. If it is missing, the dictionary indexer throws inside
        /// OnViewInitializedAsync, where the exception is caught and logged, and Product stays
        /// null.
        /// </summary>
        public const string JabberIdParameterKey = "JabberIdParameterKey";

        public const string PresetParameterKey = "PresetParameterKey";

        protected const int TimerDelayInMs = 500;

        protected EditListeningModeLegacyPageModelBase(
            IProductList productManager,
            IABToggleManager abToggleManager,
            INavigationService navigationService,
            IBuildTypeManager buildTypeManager,
            IToneTouchManager toneTouchManager,
            IDialogService dialogService)
        {
            _productManager = productManager.ThrowIfParameterIsNull(nameof(productManager));
            _abToggleManager = abToggleManager.ThrowIfParameterIsNull(nameof(abToggleManager));
            _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));
            ToneTouchManager = toneTouchManager.ThrowIfParameterIsNull(nameof(toneTouchManager));
            // SaveToneTouch is the executor's callback, so every throttled value ends up in that
            // method.
            _updateToneTouch = new ThrottlingExecutor<ToneTouchConfiguration>(SaveToneTouch, CooldownDurationInMs, false, false);
            // These two are not null-checked, unlike the dependencies above;
            // ShowIxsaVexCoordinates and ShowSavingOptionsAsync dereference them.
            _buildTypeManager = buildTypeManager;
            _dialogService = dialogService;

            ResetIxsaVexCommand = new RelayCommand(ResetPreset);
            ShowSavingOptionsCommand = new RelayCommand(ShowSavingOptionsAsync);
            MenuReset = ConstructMenuInfo();
        }

        #region Properties

        public RelayCommand ResetIxsaVexCommand { get; }

        public RelayCommand ShowSavingOptionsCommand { get; }

        public MenuInfo MenuReset { get; }

        public IProduct Product { get; set; }

        public virtual bool AdvancedSettingsChanged => false;

        /// <summary>
        /// The setter limits the incoming value and assigns IxsaVex, which pushes to the product
        /// when the value changed. Before limits are loaded, setting it writes the default point
        /// instead.
        /// </summary>
        public virtual RalvinexPoint UnlimitedIxsaVex
        {
            get => _jalnoRoLimiting?.Unlimit(IxsaVex) ?? new RalvinexPoint();
            set => IxsaVex = _jalnoRoLimiting?.Limit(value) ?? new RalvinexPoint();
        }

        /// <summary>
        /// Same limit/unlimit round trip as UnlimitedIxsaVex, but through ZLimits, falling back to
        /// 0 when no limits are loaded.
        /// </summary>
        public float UnlimitedZ
        {
            get => _jalnoRoLimiting?.ZLimits.Unlimit(Z) ?? 0f;
            set => Z = _jalnoRoLimiting?.ZLimits.Limit(value) ?? 0f;
        }

        /// <summary>
        /// Null when no original preset has been fetched yet. Otherwise it is the original's X/Y
        /// converted to unlimited space so the view can mark the factory position.
        /// </summary>
        public RalvinexPoint? UnlimitedOriginal => _originalPreset != null ? _jalnoRoLimiting?.Unlimit(new RalvinexPoint(_originalPreset.X, _originalPreset.Y)) : (RalvinexPoint?)null;

        public string IxsaVexCoordinates
        {
            get => _ixsaVexCoordinates;
            set
            {
                Set(ref _ixsaVexCoordinates, value);
            }
        }

        public bool PinchEnabled
        {
            get => _pinchEnabled;
            set
            {
                Set(ref _pinchEnabled, value);
            }
        }

        public bool ProductIsInMozartStereoPair
        {
            get => _productIsInStereoPair;
            set
            {
                Set(ref _productIsInStereoPair, value);
            }
        }

        /// <summary>
        /// For example, a preset named "Movie" with unsaved edits shows "Movie*"; with no preset
        /// the fixed text is shown.
        /// </summary>
        public string ListButtonTitle => CurrentPreset != null ? CurrentPreset.Name + (HasChanges ? "*" : string.Empty) : "Ixsavex";

        public string UpmixTitle => FeatureResources.ProductSoundToneTouchAdvancedUpmix;

        public string VirutalizeTitle => FeatureResources.ProductSoundToneTouchAdvancedVirtualize;

        public string LfeTitle => FeatureResources.ProductSoundToneTouchAdvancedLfe;

        public string ContentProcessingTitle => FeatureResources.ProductSoundToneTouchAdvancedContentProcessing;

        public bool ShowIxsaVexNames => _abToggleManager.ShowToneTouchNames.IsOn;

        /// <summary>
        /// Both conditions must hold: a debug-type build and the toggle switched on.
        /// </summary>
        public bool ShowIxsaVexCoordinates => _buildTypeManager.IsAppCenterOrDebug && _abToggleManager.ShowIxsavexCoordinates.IsOn;

        public bool ShowIxsaVexReset => CurrentPreset != null && HasChanges;

        public bool SaveEnabled => HasChanges;

        public MenuInfo PageMenuInfo { get; private set; }

        protected IToneTouchManager ToneTouchManager { get; }

        protected virtual DirectivityState Direction => DirectivityState.Off;

        protected ToneTouchPresets CurrentPreset { get; set; }

        protected virtual bool SubscribeOnOriginal => true;

        /// <summary>
        /// Rebuilt from the limited values on every read, always with Enabled set to true;
        /// HasChanges, saving and create-new all read it.
        /// </summary>
        protected ToneTouchConfiguration ToneTouchConfiguration => new ToneTouchConfiguration(IxsaVex.X, IxsaVex.Y, Z, true);

        /// <summary>
        /// The product push happens only when Set reports a real change, so assigning an equal
        /// point sends nothing.
        /// </summary>
        private RalvinexPoint IxsaVex
        {
            get => _toneTouch;
            set
            {
                if (Set(ref _toneTouch, value))
                {
                    SetToneTouchOnProduct();
                }
            }
        }

        private float Z
        {
            get => _z;
            set
            {
                if (Set(ref _z, value))
                {
                    SetToneTouchOnProduct();
                }
            }
        }

        private ToneTouchPresets OriginalPreset
        {
            get => _originalPreset;
            set
            {
                Set(ref _originalPreset, value);
                // UnlimitedOriginal is derived from this field, so its notification is raised here
                // by hand.
                RaisePropertyChanged("UnlimitedOriginal");
            }
        }

        /// <summary>
        /// True whenever there is no preset to compare against, when a subclass reports advanced
        /// changes, or when the live X/Y/Z differ from the current preset.
        /// </summary>
        private bool HasChanges => CurrentPreset == null || AdvancedSettingsChanged || !ToneTouchHelper.AreEqual(ToneTouchConfiguration, CurrentPreset, false);

        #endregion

        #region Commands

        public async Task UpdateToneTouch()
        {
            await LoadProductSoundToneTouchInfoAsync();
        }

        #endregion

        #region Pagemodel lifecycle

        /// <summary>
        /// The whole load runs inside a loading scope, and any failure is only logged. The base
        /// call still runs after the scope ends, whether or not Product was resolved.
        /// </summary>
        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            using (PageLoader.CreateLoadingScope())
            {
                try
                {
                    string jabberIdString = parameters[JabberIdParameterKey];
                    Product = _productManager.ResolveByJabberId(jabberIdString);
                    if (Product != null)
                    {
                        PageMenuInfo = ConstructSavePresetMenuInfo();
                        await LoadProductSoundToneTouchInfoAsync();
                        // The preset id may come from the parameters or from an override; null
                        // leaves CurrentPreset unset, so HasChanges stays true.
                        string presetId = await GetPresetIdAsync(parameters);
                        if (presetId != null)
                        {
                            CurrentPreset = await GetIxsavexPresetAsync(presetId);
                            // SetOriginalPreset is not awaited, so OriginalPreset may arrive after
                            // the rest of this method has finished.
                            SetOriginalPreset();
                        }

                        // Pair status is read only for products that support it; otherwise
                        // ProductIsInMozartStereoPair keeps its previous value, initially false.
                        if (Product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair)
                        {
                            ProductIsInMozartStereoPair = Product.ProductInfo.IsInPair;
                        }

                        // Must come after the pair check, because PinchEnabled depends on
                        // ProductIsInMozartStereoPair.
                        UpdateControls();
                        UpdateSaveState();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "An error occurred while retrieving the product information");
                }
            }

            await base.OnViewInitializedAsync(parameters);
        }

        protected virtual Task<string> GetPresetIdAsync(IDictionary<string, string> parameters)
        {
            // Returns null when the key is absent rather than throwing.
            return Task.FromResult(parameters.ContainsKey(PresetParameterKey)
                ? parameters[PresetParameterKey]
                : null);
        }

        /// <summary>
        /// Returns null when no preset has a matching Id.
        /// </summary>
        protected virtual async Task<ToneTouchPresets> GetIxsavexPresetAsync(string presetId)
        {
            var presets = await ToneTouchManager.GetPresetsAsync(Product, false);
            return presets.FirstOrDefault(p => p.Id == presetId);
        }

        protected override async Task OnDerivedLoadAsync()
        {
            // Reloads the configuration on each load, so values changed while the page was away
            // are picked up.
            await UpdateToneTouch();

            // Must be balanced by the removal in OnDerivedUnloadAsync, otherwise the manager keeps
            // calling back into an unloaded page.
            ToneTouchManager.CurrentConfigurationChanged += OnConfigurationChanged;
            if (SubscribeOnOriginal)
            {
                SetOriginalPreset();
            }

            // Raised after the configuration is loaded and the subscription is in place, so
            // listeners see current values.
            OnInitialized?.Invoke(this, EventArgs.Empty);

            await base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            ToneTouchManager.CurrentConfigurationChanged -= OnConfigurationChanged;

            return base.OnDerivedUnloadAsync();
        }

        protected virtual void DerivedUpdateControls()
        {
        }

        /// <summary>
        /// Re-raises every property that depends on HasChanges; call it after anything that changes
        /// values or CurrentPreset.
        /// </summary>
        protected virtual void UpdateSaveState()
        {
            RaisePropertyChanged("SaveEnabled");
            RaisePropertyChanged("ListButtonTitle");
            RaisePropertyChanged("AdvancedSettingsChanged");
            RaisePropertyChanged("ShowIxsaVexReset");
        }

        #endregion

        #region Logic
        protected MenuInfo ConstructMenuInfo()
        {
            // A single menu entry that runs ResetPreset.
            return new MenuInfo { MenuItemInfos = { new MenuItemInfo(FeatureResources.ProductSoundToneTouchPresetReset, ResetPreset, "ResetButton", null, true, MenuIcons.ResetButton) } };
        }

        /// <summary>
        /// Resets by asking the manager to select CurrentPreset on the product; local X/Y/Z are not
        /// written here.
        /// </summary>
        protected virtual async void ResetPreset()
        {
            using (PageLoader.CreateLoadingScope())
            {
                await ToneTouchManager.SetSelectedPresetAsync(Product, CurrentPreset);
            }
        }

        /// <summary>
        /// Default hooks do nothing; subclasses whose products store advanced settings override
        /// them.
        /// </summary>
        protected virtual Task PerformSaveOnProductAsync()
        {
            return Task.FromResult(true);
        }

        protected virtual Task UpdateControlsAfterSaveAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Does nothing when there is no current preset; the lookup uses DefaultName, not Id.
        /// </summary>
        protected async void SetOriginalPreset()
        {
            if (CurrentPreset != null)
            {
                OriginalPreset = await ToneTouchManager.GetOriginalAsync(Product, CurrentPreset.DefaultName, false);
            }
        }

        private void UpdateControls()
        {
            // False when the product type cannot be resolved from ProductInfo, when pinch is
            // unsupported, or when the product is in a pair.
            PinchEnabled = (ProductTypeFactory.GetByProductInfo(Product.ProductInfo)?.Capabilities.SoundCapabilities.SupportsToneTouchPinch ?? false) && !ProductIsInMozartStereoPair;

            DerivedUpdateControls();
        }

        private async Task LoadProductSoundToneTouchInfoAsync()
        {
            // Limits are set before the configuration is read, so the property notifications below
            // already convert with the right limits.
            _jalnoRoLimiting = ToneTouchProvider.GetToneTouchLimit(Product.ProductType);
            try
            {
                ToneTouchConfiguration toneTouchConfiguration = await ToneTouchManager.GetCurrentIxsavexAsync(Product);
                UpdateToneTouchCoordinates(toneTouchConfiguration);
                UpdateToneTouchAndZ(toneTouchConfiguration);

                RaisePropertyChanged("ListButtonTitle");
            }
            catch (Exception ex)
            {
                // On failure the previous values stay on screen; only an info log is written.
                _logger.Info("Failed to load ToneTouch: " + ex.Message);
            }
        }

        private MenuInfo ConstructSavePresetMenuInfo()
        {
            var menu = new MenuInfo();

            // Save is always offered; Create New is added only for products without advanced
            // listening modes stored on the product.
            menu.MenuItemInfos.Add(new MenuItemInfo(FeatureResources.GeneralSave, PerformSaveToneTouchAsync, "SaveButton", null, true, MenuIcons.None, true));
            if (!Product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                menu.MenuItemInfos.Add(new MenuItemInfo(FeatureResources.CreateNew, NavigateToCreateNewToneTouch, "CreateNewButton", null, true, MenuIcons.None, true));
            }

            return menu;
        }

        /// <summary>
        /// Called by the throttler with the latest configuration; it refreshes the local values
        /// first, then starts the product update without waiting for it.
        /// </summary>
        private void SaveToneTouch(ToneTouchConfiguration toneTouchConfiguration)
        {
            UpdateToneTouchCoordinates(toneTouchConfiguration);
            UpdateToneTouchAndZ(toneTouchConfiguration);

            try
            {
                BackgroundTask.RunNonBlocking(ToneTouchManager.SetCurrentIxsavexAsync(Product, toneTouchConfiguration), true);
            }
            catch (Exception ex)
            {
                _logger.Info("Failed to set ToneTouch: " + ex.Message);
            }
        }

        /// <summary>
        /// Three paths: products with advanced modes on the device save through the hooks and go
        /// back; pages with no preset, or whose preset id LooksLikeOptimalId, go straight to
        /// create-new; all others get the save menu.
        /// </summary>
        private async void ShowSavingOptionsAsync()
        {
            if (Product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                await PerformSaveOnProductAsync();
                await UpdateControlsAfterSaveAsync();
                UpdateSaveState();
                _navigationService.GoBack();
                return;
            }

            if (CurrentPreset == null || CurrentPreset.Id.LooksLikeOptimalId())
            {
                NavigateToCreateNewToneTouch();
                return;
            }

            // Shows the items built in ConstructSavePresetMenuInfo, so it contains Save and
            // possibly Create New.
            _dialogService.ShowDialogMenu(PageMenuInfo.MenuItemInfos.ToList());
        }

        private async void PerformSaveToneTouchAsync()
        {
            using (PageLoader.CreateLoadingScope())
            {
                if (CurrentPreset == null)
                {
                    return;
                }

                // Keeps the preset's identity and flags but takes the live X/Y/Z and this page's
                // Direction, so saving overwrites the existing preset in place.
                var presetToSave = new ToneTouchPresets
                {
                    X = ToneTouchConfiguration.X,
                    Y = ToneTouchConfiguration.Y,
                    Z = ToneTouchConfiguration.Z,
                    DefaultName = CurrentPreset.DefaultName,
                    Id = CurrentPreset.Id,
                    Name = CurrentPreset.Name,
                    Original = CurrentPreset.Original,
                    CanBeDeleted = CurrentPreset.CanBeDeleted,
                    CanBeReset = CurrentPreset.CanBeReset,
                    Direction = Direction
                };
                await ToneTouchManager.SavePresetAsync(Product, presetToSave, false);
                // Re-reading the saved preset makes HasChanges compare against the stored values,
                // so the asterisk and Save state clear.
                CurrentPreset = await GetIxsavexPresetAsync(CurrentPreset.Id);
                await UpdateControlsAfterSaveAsync();
                UpdateSaveState();
                _navigationService.GoBack();
            }
        }

        private void NavigateToCreateNewToneTouch()
        {
            if (ToneTouchConfiguration?.Enabled ?? false)
            {
                // The new preset carries only position and Direction; its name and id are left to
                // the create page.
                var tt = new ToneTouchPresets
                {
                    X = ToneTouchConfiguration.X,
                    Y = ToneTouchConfiguration.Y,
                    Z = ToneTouchConfiguration.Z,
                    Direction = Direction
                };
                _navigationService.NavigateToCreateListeningModeLegacy(tt, Product.ProductInfo.JabberId);
            }
        }

        private void UpdateToneTouchCoordinates(ToneTouchConfiguration configuration)
        {
            // Produces text such as "X: 0.5, Y: -0.2, Z: 1" from limited values; a null
            // configuration leaves each value blank.
            IxsaVexCoordinates = $"X: {configuration?.X}, Y: {configuration?.Y}, Z: {configuration?.Z}";
        }

        private void OnConfigurationChanged(object sender, ToneTouchConfiguration e)
        {
            // Reads the manager's CurrentConfiguration rather than the event argument e.
            UpdateToneTouchCoordinates(ToneTouchManager.CurrentConfiguration);
            UpdateToneTouchAndZ(ToneTouchManager.CurrentConfiguration);
            UpdateSaveState();
        }

        private void UpdateToneTouchAndZ(ToneTouchConfiguration config)
        {

            // Writes the backing fields directly so that values coming from the product do not go
            // through the IxsaVex and Z setters, which would send the same configuration
            // straight back to the speaker. Null configuration falls back to the origin (0, 0) and
            // Z 0.
            _toneTouch = new RalvinexPoint(config?.X ?? 0f, config?.Y ?? 0f);
            _z = config?.Z ?? 0f;

            // The view binds to the unlimited properties, so those names are raised, not IxsaVex
            // or Z.
            RaisePropertyChanged("UnlimitedZ");
            RaisePropertyChanged("UnlimitedIxsaVex");
        }

        private void SetToneTouchOnProduct()
        {
            // Coordinates and save state update at once, while the product receives the value only
            // after the throttling executor passes it on.
            var toneTouchConfiguration = new ToneTouchConfiguration(IxsaVex.X, IxsaVex.Y, Z, true);
            _updateToneTouch.ChangeValue(toneTouchConfiguration);
            UpdateToneTouchCoordinates(toneTouchConfiguration);
            UpdateSaveState();
        }

        #endregion
    }
}
