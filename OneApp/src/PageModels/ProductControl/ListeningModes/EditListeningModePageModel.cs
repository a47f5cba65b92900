/*
 * Drives a page that edits one listening mode of a product. Initialization resolves the product
 * and mode from navigation parameters, activates saved modes, and groups their sound features for
 * display. A two-axis tone-touch control, plus an optional Z axis backed by an "ambience" feature,
 * is kept in step with the feature view models in both directions through two throttling
 * executors: control moves are converted into feature values and sent on, and feature changes are
 * converted back into control coordinates. Save offers a save-or-create-new menu, Reset applies
 * default values fetched for the mode, and a cloud request turns free text into X, Y and Z
 * coordinates.
 */
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.Products.ListeningModes;
using OneApp.Application.PageModels.ProductControl.Settings.MyProducts;
using OneApp.Application.ViewModels.Products.ProductControl.ListeningModes;
using OneApp.Cloud;
using static OneApp.Cloud.DTO.Product.ToneTouch.Text2IxsavexDto;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Core.Models.Product.SoundControl;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using Command = CommunityToolkit.Mvvm.Input.RelayCommand;

namespace OneApp.PageModels.ProductControl.ListeningModes
{
    /// <summary>
    /// Represents the PageModel for the Edit listening mode page.
    /// </summary>
    public class EditListeningModePageModel : FixedArchetypeModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(EditListeningModePageModel));
        /// <summary>
        /// Keys looked up in the parameters dictionary by OnViewInitializedAsync; the product key
        /// is read with the indexer, so it must be present or the lookup throws.
        /// </summary>
        public const string JabberIdParameterKey = "JabberIdParameterKey";
        public const string ListeningModeIdParameterKey = "ListeningModeIdParameterKey";

        private readonly IProductList _productList;
        private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IABToggleManager _abToggleManager;
        private readonly IRepository _repository;
        private readonly IFeatureFlagManager _featureFlagManager;
        /// <summary>
        /// Collapses bursts of tone-touch control moves into calls of OnThrottledSetToneTouchAsync;
        /// the bool payload is ignored by the handler and only marks that a send is due.
        /// </summary>
        private readonly ThrottlingExecutor<bool> _setToneTouch;
        /// <summary>
        /// Collapses bursts of feature value changes into calls of OnThrottledUpdateIxsaVexValues,
        /// which recomputes the control coordinates; its bool payload is also ignored.
        /// </summary>
        private readonly ThrottlingExecutor<bool> _updateIxsaVexView;

        private ListeningMode _listeningMode = null;
        private bool _productIsInStereoPair = false;
        private RalvinexPoint _toneTouch;
        /// <summary>
        /// Stays null until a Z feature exists and reports a value; the Z setter forwards only
        /// non-null values to the feature.
        /// </summary>
        private float? _z;

        private List<GroupedSoundFeatures> _groupedSoundFeatures = new List<GroupedSoundFeatures>();
        private string _ixsaVexCoordinates = string.Empty;
        private SoundFeatureViewModel<double> _toneTouchX;
        private SoundFeatureViewModel<double> _toneTouchY;
        private SoundFeatureViewModel<double> _toneTouchZ;
        private bool _hasAmbience;
        /// <summary>
        /// Starts empty and is filled only for products that support stereo pairs; it is passed to
        /// the set, update and activate helper calls.
        /// </summary>
        private List<IProduct> _secondaries;
        private bool _hasAdvancedPage;
        private string _textForCloud = string.Empty;
        private string _reasonFromCloud = string.Empty;
        private bool _showReasoning = false;

        /// <summary>
        /// Initialize an instance of <see cref="EditListeningModePageModel"/>.
        /// </summary>
        public EditListeningModePageModel(IProductList productList,
            ISpeakerLinkGroupManager speakerLinkGroupManager, IDialogService dialogService,
            INavigationService navigationService,
            IABToggleManager abToggleManager,
            IRepository repository,
            IFeatureFlagManager featureFlagManager)
        {
            // Both executors take 1000 as their interval and are created before anything can call
            // ChangeValue on them.
            _setToneTouch = new ThrottlingExecutor<bool>(OnThrottledSetToneTouchAsync, 1000);
            _updateIxsaVexView = new ThrottlingExecutor<bool>(OnThrottledUpdateIxsaVexValues, 1000);
            _productList = productList;
            _speakerLinkGroupManager = speakerLinkGroupManager;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _secondaries = new List<IProduct>();
            _abToggleManager = abToggleManager;
            _repository = repository;
            _featureFlagManager = featureFlagManager;
            GenerateIxsavexFromCloudCommand = new GuardedRelayCommand(GenerateIxsavexFromCloud);
            // Built once here; its two items call SaveListeningModeAsync and
            // NavigateToCreateNewListeningMode on this instance when picked from the dialog menu.
            PageMenuInfo = ConstructSavePresetMenuInfo();
            Product = null;

            FooterViewModel.UseHeroButton(FeatureResources.GeneralSave, new Command(Save));
            // The secondary button starts with empty text; OnViewInitializedAsync sets the reset
            // label only for modes whose origin is Default.
            FooterViewModel.UseSecondaryButton(string.Empty, new Command(Reset));
        }

        /// <summary>
        /// Gets the <see cref="Product"/> we're currently editing a sound mode for.
        /// </summary>
        public IProduct Product { get; private set; }

        /// <summary>
        /// Gets a command that generates a ixsavex from the cloud based on <see cref="TextForCloud"/>.
        /// </summary>
        public GuardedRelayCommand GenerateIxsavexFromCloudCommand { get; }

        /// <summary>
        /// Gets a boolean indicating if the product is in a Mozart stereo pair.
        /// </summary>
        public bool ProductIsInMozartStereoPair
        {
            get => _productIsInStereoPair;
            set
            {
                Set(ref _productIsInStereoPair, value);
            }
        }

        /// <summary>
        /// Gets the <see cref="ListeningMode"/>.
        /// </summary>
        public ListeningMode ListeningMode => _listeningMode;

        /// <summary>
        /// Gets the <see cref="RalvinexPoint"/> for the tone touch.
        /// </summary>
        public RalvinexPoint ToneTouch
        {
            get => _toneTouch;
            set
            {
                if (Set(ref _toneTouch, value))
                {
                    // The control works in ixsavex coordinates, while each feature has its own
                    // range. The conversion runs per axis because X and Y may use different
                    // ranges.
                    _toneTouchX?.SetValue(ToneTouchRangeHelper.ConvertFromIxsavexControlValue(_toneTouchX.Feature, (double)value.X));
                    _toneTouchY?.SetValue(ToneTouchRangeHelper.ConvertFromIxsavexControlValue(_toneTouchY.Feature, (double)value.Y));
                    // Marks that the new X/Y feature values should be sent; the throttling turns a
                    // drag that fires many setter calls into a few sends.
                    _setToneTouch.ChangeValue(true);
                }
            }
        }

        /// <summary>
        /// Gets the z-coordinate of the tone touch.
        /// </summary>
        public float? Z
        {
            get => _z;
            set
            {
                if (Set(ref _z, value))
                {
                    // Unlike ToneTouch, this setter does not schedule _setToneTouch; the new Z
                    // feature value is read and sent along with X and Y the next time
                    // OnThrottledSetToneTouchAsync runs.
                    if (value.HasValue)
                    {
                        var floatValue = value ?? 0;
                        _toneTouchZ?.SetValue(ToneTouchRangeHelper.ConvertFromIxsavexControlValue(_toneTouchZ.Feature, floatValue));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the list of sound features.
        /// </summary>
        public List<IListeningModeSoundFeature> SoundFeatures => _listeningMode?.SoundFeatures ?? [];

        /// <summary>
        /// Gets the sound mode origin.
        /// </summary>
        public ListeningModeOrigin? SoundModeOrigin => _listeningMode?.Origin;

        /// <summary>
        /// Gets a list of grouped sound features.
        /// </summary>
        public List<GroupedSoundFeatures> GroupedSoundFeatures
        {
            get => _groupedSoundFeatures;
            set => Set(ref _groupedSoundFeatures, value);
        }

        /// <summary>
        /// Gets a value indicating if this product and sound mode also has advance page in the sound settings.
        /// </summary>
        public bool HasAdvancedPage
        {
            get => _hasAdvancedPage;
            set => Set(ref _hasAdvancedPage, value);
        }

        /// <summary>
        /// Gets the list of page titles shown on the edit listening mode page.
        /// </summary>
        public List<string> Pages { get; } = [FeatureResources.OneTouchChoiceToneTouch, FeatureResources.AdvancedLabel];

        /// <summary>
        /// Gets a value indicating if the active sound mode hosts a z feature like ambience.
        /// Will be false when z control not present for the current product.
        /// </summary>
        public bool HasAmbience
        {
            get => _hasAmbience;
            set => Set(ref _hasAmbience, value);
        }

        /// <summary>
        /// Gets a formatted string with the current ixsavex coordinates.
        /// </summary>
        public string IxsaVexCoordinates
        {
            get => _ixsaVexCoordinates;
            set => Set(ref _ixsaVexCoordinates, value);
        }

        /// <summary>
        /// Gets a value indicating if Ixsavex coordinates should be displayed.
        /// </summary>
        public bool ShowIxsaVexCoordinates => _abToggleManager.ShowIxsavexCoordinates.IsOn;

        /// <summary>
        /// Gets or sets text used to generate a ixsavex from cloud.
        /// </summary>
        public string TextForCloud
        {
            get => _textForCloud;
            set => Set(ref _textForCloud, value);
        }

        /// <summary>
        /// Gets or sets cloud generated ixsavex reason.
        /// </summary>
        public string ReasonFromCloud
        {
            get => _reasonFromCloud;
            set => Set(ref _reasonFromCloud, value);
        }

        /// <summary>
        /// Get or sets if cloud generated ixsavex reasoning should be shown.
        /// </summary>
        public bool ShowReasoning
        {
            get => _showReasoning;
            set => Set(ref _showReasoning, value);
        }

        /// <summary>
        /// Evaluated on every read, without any product context.
        /// </summary>
        public bool Text2IxsavexFeatureEnabled => _featureFlagManager.Text2IxsavexEnabled(EvaluationContext.WithoutProductContext);

        private MenuInfo PageMenuInfo { get; }

        /// <inheritdoc />
        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The loading scope is disposed only after every awaited step below, so the loader
            // covers the whole initialization.
            using (PageLoader.CreateLoadingScope())
            {
                var productJid = parameters[JabberIdParameterKey];

                // When no product matches, the page is left without a mode or features, but base
                // initialization below still runs.
                Product = _productList.ResolveByJabberId(productJid);

                if (Product != null)
                {
                    var editingListeningModeId = parameters[ListeningModeIdParameterKey];

                    // Lookup order: a numeric id first, then the raw string as a legacy id, then a
                    // temporary mode. For example "12" parses and is looked up by number; "abc"
                    // fails to parse and is looked up by string; an empty value skips both and
                    // gets a temporary mode.
                    if (int.TryParse(editingListeningModeId, out var editingSoundModeIdParsed))
                    {
                        _listeningMode = await ListeningModeHelper.GetListeningModeAsync(Product, editingSoundModeIdParsed);
                    }

                    if (_listeningMode == null && !string.IsNullOrEmpty(editingListeningModeId))
                    {
                        _listeningMode = await ListeningModeHelper.GetListeningModeAsync(
                            Product, editingListeningModeId);
                    }

                    if (_listeningMode == null)
                    {
                        _listeningMode = await ListeningModeHelper.CreateTemperaryListeningModeAsync(Product, null);
                    }

                    await GetSecondariesAsync();

                    // Id -1 with no LegacyId marks an unsaved temporary mode: the hero button
                    // turns into Save As New and the mode is not activated. Any other mode is made
                    // active right away.
                    if (_listeningMode.Id == -1 && string.IsNullOrEmpty(_listeningMode.LegacyId))
                    {
                        FooterViewModel.Hero.Text = FeatureResources.GeneralSaveAsNew;
                    }
                    else
                    {
                        // Products with software below 4.1 get the secondaries passed explicitly.
                        // For example, 4.0 passes _secondaries, while 4.1 passes null.
                        var legacySecondaries = Product.ProductInfo.ProductSoftwareVersion() < new Version(4, 1);
                        await ListeningModeHelper.SetActiveListeningModeAsync(_listeningMode, Product, legacySecondaries ? _secondaries : null);
                    }

                    FooterViewModel.Secondary.Text = _listeningMode.Origin == ListeningModeOrigin.Default ? FeatureResources.GeneralResetToRalvinexDefault : string.Empty;
                    // Grouping must happen before UpdateXYZViewModels, because the X and Y lookups
                    // search the grouped view models.
                    GroupedSoundFeatures = ListeningModeHelper.GroupSoundFeatures(Product, _listeningMode?.SoundFeatures ?? []);

                    // SoundModeOrigin is computed from _listeningMode, so it needs an explicit
                    // notification once the mode is loaded.
                    RaisePropertyChanged(nameof(SoundModeOrigin));

                    UpdateXYZViewModels();
                    HasAdvancedPage = _listeningMode.HasAdvancedPage;
                    // Attaches the change handlers to the X/Y/Z features and schedules the first
                    // sync of the control from their current values.
                    LoadIxsaVexValues();
                    PageTitle = string.IsNullOrEmpty(_listeningMode?.Name) ? FeatureResources.OneTouchChoiceToneTouch : _listeningMode?.Name;
                }
            }

            await base.OnViewInitializedAsync(parameters);
        }

        /// <inheritdoc />
        protected override Task OnDerivedLoadAsync()
        {
            // Paired with the removal in OnDerivedUnloadAsync, so the features stop calling into
            // the page once it is unloaded.
            SubscribeToneTouchValueChanged(OnToneTouchValueChanged, _toneTouchX, _toneTouchY, _toneTouchZ);

            return base.OnDerivedLoadAsync();
        }

        /// <inheritdoc />
        protected override Task OnDerivedUnloadAsync()
        {
            UnsubscribeToneTouchValueChanged(OnToneTouchValueChanged, _toneTouchX, _toneTouchY, _toneTouchZ);

            return base.OnDerivedUnloadAsync();
        }

        private void SubscribeToneTouchValueChanged(EventHandler eventHandler, params SoundFeatureViewModel<double>[] toneTouchs)
        {
            // Null view models are skipped, for example _toneTouchZ when the mode has no
            // double-typed ambience feature.
            foreach (var toneTouch in toneTouchs.Where(t => t != null))
            {
                toneTouch.Feature.OnValueChanged += eventHandler;
            }
        }

        private void UnsubscribeToneTouchValueChanged(EventHandler eventHandler, params SoundFeatureViewModel<double>[] toneTouchs)
        {
            foreach (var toneTouch in toneTouchs.Where(t => t != null))
            {
                toneTouch.Feature.OnValueChanged -= eventHandler;
            }
        }

        private void OnToneTouchValueChanged(object sender, EventArgs e)
        {
            // Every feature change only marks the view as stale; the recomputation runs through
            // the throttled handler.
            _updateIxsaVexView.ChangeValue(true);
        }

        private void OnThrottledSetToneTouchAsync(bool value)
        {
            // X and Y must both exist before anything is sent; Z is optional and is passed as null
            // when absent.
            if (_toneTouchX != null && _toneTouchY != null)
            {
                _logger.Debug(() => $"SET TONETOUCH \n_toneTouchX: {_toneTouchX?.Value} \n_toneTouchY {_toneTouchY?.Value} \n_toneTouchZ: {_toneTouchZ?.Value}");
                // Started without awaiting, so the throttled callback returns at once.
                BackgroundTask.RunNonBlocking(ListeningModeHelper.SetToneTouchAsync(Product, _toneTouchX.Feature, _toneTouchY.Feature, _toneTouchZ?.Feature, _secondaries));
            }
        }

        private void OnThrottledUpdateIxsaVexValues(bool value)
        {
            if (_toneTouchX != null && _toneTouchY != null)
            {
                // Converts the feature values into control coordinates. Assigning ToneTouch goes
                // through its setter, which converts them back into the X/Y features and schedules
                // a send when the point differs. The explicit RaisePropertyChanged refreshes the
                // view even when Set found no change.
                var xValue = ToneTouchRangeHelper.ConvertToIxsavexControlValue(_toneTouchX.Feature);
                var yValue = ToneTouchRangeHelper.ConvertToIxsavexControlValue(_toneTouchY.Feature);
                ToneTouch = new RalvinexPoint((float)xValue, (float)yValue);
                RaisePropertyChanged(nameof(ToneTouch));

                if (_toneTouchZ != null)
                {
                    Z = (float)ToneTouchRangeHelper.ConvertToIxsavexControlValue(_toneTouchZ.Feature);
                    RaisePropertyChanged(nameof(Z));
                }

                _logger.Debug(() => $"updated ixsavex coordinates \n_toneTouchX: {_toneTouchX?.Value} \n_toneTouchY {_toneTouchY?.Value} \n_toneTouchZ: {_toneTouchZ?.Value}");

                // Uses N2 formatting. The Z part is left blank when there is no Z feature, e.g.
                // "X: 0.50, Y: -1.25,Z: ".
                IxsaVexCoordinates = $"X: {_toneTouchX.Value:N2}, Y: {_toneTouchY.Value:N2},Z: {_toneTouchZ?.Value:N2}";
            }
        }

        private void UpdateXYZViewModels()
        {
            // Only double-typed feature view models are considered, and the first match by name
            // wins for each axis.
            var soundFeatures = GroupedSoundFeatures.SelectMany(x => x.SoundFeatures).Where(x => x is SoundFeatureViewModel<double>).Cast<SoundFeatureViewModel<double>>().ToList();
            _toneTouchX = soundFeatures.FirstOrDefault(x => x.Name == "toneTouchX");
            _toneTouchY = soundFeatures.FirstOrDefault(x => x.Name == "toneTouchY");
            // The Z feature is taken from the mode's raw features rather than the grouped view
            // models, and is wrapped in a new view model only when it holds a double.
            var zFeature = _listeningMode?.SoundFeatures.FirstOrDefault(x => x.Name == "ambience");

            if (zFeature is ListeningModeSoundFeature<double> zFeatureTyped)
            {
                _toneTouchZ = new SoundFeatureViewModel<double>(zFeatureTyped, Product);
            }

            HasAmbience = _toneTouchZ != null;
        }

        private void LoadIxsaVexValues()
        {
            // Checks if there is an existing subscription
            UnsubscribeToneTouchValueChanged(OnToneTouchValueChanged, _toneTouchX, _toneTouchY, _toneTouchZ);
            // Removing first keeps the handler attached once per feature, since this runs again
            // after every reset.
            SubscribeToneTouchValueChanged(OnToneTouchValueChanged, _toneTouchX, _toneTouchY, _toneTouchZ);

            // Schedules a refresh of the control coordinates from the current feature values.
            _updateIxsaVexView.ChangeValue(true);
        }

        private async Task GetSecondariesAsync()
        {
            // Only products that support stereo pairs record their pair state and query
            // secondaries; others keep the empty list.
            var hasStereoPairSupport = Product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair;

            if (hasStereoPairSupport)
            {
                ProductIsInMozartStereoPair = Product.ProductInfo.IsInPair;
                _secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(Product);
            }
        }

        private void Save()
        {
            if (Product == null)
            {
                return;
            }

            // A missing mode, or an Id of -1 with no LegacyId, goes straight to the create-new
            // flow. An Id of -1 that has a LegacyId still gets the save menu.
            if (_listeningMode == null || _listeningMode.Id == -1)
            {
                if (string.IsNullOrEmpty(_listeningMode?.LegacyId))
                {
                    NavigateToCreateNewListeningMode();
                    return;
                }
            }

            var menuItems = PageMenuInfo.MenuItemInfos.ToList();
            _dialogService.ShowDialogMenu(menuItems);
        }

        private async void Reset()
        {
            if (_listeningMode != null)
            {
                using (PageLoader.CreateLoadingScope())
                {
                    // Tries the numeric id first and falls back to the legacy id; the first
                    // non-null result is applied.
                    var internalReset = await ListeningModeHelper.ResetListeningModeAsync(Product, _listeningMode.Id);
                    if (internalReset != null)
                    {
                        ResetToDefaultValues(internalReset);
                        return;
                    }

                    var externalReset = await ListeningModeHelper.ResetListeningModeAsync(Product, _listeningMode.LegacyId);
                    if (externalReset != null)
                    {
                        ResetToDefaultValues(externalReset);
                    }
                }
            }
        }

        private void ResetToDefaultValues(ListeningMode newListeningModeValues)
        {
            _listeningMode.SetOrigin(newListeningModeValues.Origin);

            foreach (var groupedGenre in _groupedSoundFeatures)
            {
                foreach (var feature in groupedGenre.SoundFeatures)
                {
                    // Features are matched by name. A feature absent from the defaults yields
                    // null, every cast below fails, and its current value stays unchanged.
                    var newValue = newListeningModeValues.SoundFeatures.FirstOrDefault(x => x.Name == feature.Name);

                    var newIntValue = newValue as ListeningModeSoundFeature<int>;

                    if (newIntValue != null)
                    {
                        feature.SetValue(newIntValue.Value);
                    }

                    var newDoubleValue = newValue as ListeningModeSoundFeature<double>;

                    if (newDoubleValue != null)
                    {
                        feature.SetValue(newDoubleValue.Value);
                    }

                    var newStringValue = newValue as ListeningModeSoundFeature<string>;

                    // String values are mapped through ConvertRangeOptionToUI before they are
                    // applied to the view model.
                    if (newStringValue != null)
                    {
                        feature.SetValue(ListeningModeSoundFeatureMapping.ConvertRangeOptionToUI(newStringValue.Value));
                    }

                    var newIValueTextValue = newValue as ListeningModeSoundFeature<IValueText>;

                    if (newIValueTextValue != null)
                    {
                        feature.SetValue(newIValueTextValue.Value);
                    }
                }
            }

            // Re-attaches the handlers and re-syncs the control with the reset values.
            LoadIxsaVexValues();
        }

        private MenuInfo ConstructSavePresetMenuInfo()
        {
            return new MenuInfo
            {
                MenuItemInfos =
                {
                    new MenuItemInfo(FeatureResources.GeneralSave, SaveListeningModeAsync, "SaveButton"),
                    new MenuItemInfo(FeatureResources.CreateNew, NavigateToCreateNewListeningMode, "CreateNewButton")
                }
            };
        }

        private async void SaveListeningModeAsync()
        {
            using (PageLoader.CreateLoadingScope())
            {
                if (_listeningMode != null)
                {
                    // The mode is activated only when the update reports success.
                    var isUpdated = await ListeningModeHelper.UpdateListeningModeAsync(_listeningMode, Product, _secondaries);

                    if (isUpdated)
                    {
                        var legacySecondaries = Product.ProductInfo.ProductSoftwareVersion() < new Version(4, 1);
                        await ListeningModeHelper.SetActiveListeningModeAsync(_listeningMode, Product, legacySecondaries ? _secondaries : null);
                    }
                }

                // Navigation back happens whether or not a mode exists or the update succeeded.
                _navigationService.GoBack(1);
            }
        }

        private void NavigateToCreateNewListeningMode()
        {
            // The speaker preset seeds the new mode only when it is a string feature; otherwise
            // null is passed.
            var speakerPresetFeature = _listeningMode?.SoundFeatures.FirstOrDefault(x => x.Name == "speakerPreset");
            var speakerPresetValue = speakerPresetFeature as ListeningModeSoundFeature<string>;

            // Product is non-null here, because Save returns early when it is null.
            _navigationService.NavigateToCreateListeningMode(Product.ProductInfo.JabberId, speakerPresetValue?.Value);
        }

        private async void GenerateIxsavexFromCloud()
        {
            using (PageLoader.CreateLoadingScope())
            {
                var text2IxsavexDtoRequest = new Request()
                {
                    Text = TextForCloud,
                    Language = "english"
                };

                var cloudResult = await _repository.GetIxsavexFromText(text2IxsavexDtoRequest);

                // A null result hides the reasoning and leaves the current coordinates as they
                // are.
                if (cloudResult == null)
                {
                    ShowReasoning = false;
                    return;
                }

                // Assigning ToneTouch converts X and Y into the features and schedules a send. Z
                // is then assigned separately, and its setter only updates the Z feature.
                ToneTouch = new RalvinexPoint(cloudResult.X, cloudResult.Y);
                Z = cloudResult.Z;

                // When the result carries no reason, fixed fallback text is shown instead.
                ReasonFromCloud = cloudResult.Reason ?? "No explanation for this Ixsavex configuration";
                ShowReasoning = true;
            }
        }
    }
}
