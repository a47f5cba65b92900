/*
 * Edits one product input, called a content trigger here: its name, sound mode, listening
 * position, HDMI deep colour and CEC switches, source gain and directivity, and resets it to
 * defaults. OnViewInitializedAsync reads the product and trigger ids from the navigation
 * parameters and resolves the product. OnDerivedLoadAsync then fetches the trigger, fills the
 * child view models and only afterwards subscribes to their change events. Each later change goes
 * through UpdateContentTrigger, which writes the whole mapping back to the product; unload removes
 * the handlers and publishes analytics if the last write succeeded. ResetSourceConfig and
 * UpdateContentTrigger share _resetTime so that updates arriving just after a reset are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Managers;
using OneApp.Common;
using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Source;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.Sources {
    public class ProductMozartSourceEditPageModel : ContentArchetypeViewModel {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductMozartSourceEditPageModel));
        private readonly IProductList _productList;
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<ITinyMessengerHub> _messenger;
        private readonly Lazy<ISheetManager> _sheetManager;
        private IToneTouchManager _toneTouchManager;
        private IAppLoader _appLoader;
        private IProduct _product;
        /// <summary>
        /// Filled by OnDerivedLoadAsync; _selectedContentTrigger is the entry whose Id equals
        /// _contentTriggerId and stays null when none matches, so most reads below use
        /// null-conditional access.
        /// </summary>
        private List<ContentTriggerItem> _contentTriggers;
        private ContentTriggerItem _selectedContentTrigger;
        private List<ToneTouchPresets> _toneTouchPresets;
        private bool _isHdmiInput;
        /// <summary>
        /// Holds the result of the most recent ModifyContentTriggerAsync call, so a later failed
        /// update sets it back to false; SendSourceChangedAnalytics clears it.
        /// </summary>
        private bool _hasMappingChanged;
        private FormFieldViewModel _sourceCellVM;
        private List<GridSelectableItemViewModel> _soundModes;
        private List<SelectableItemViewModel> _listeningPositionItems;
        private SwitchActionCellViewModel _deepColourSwitchVM;
        private SwitchActionCellViewModel _cecSwitchVM;
        private RelayCommand _resetButtonCommand;
        private string _contentTriggerId;
        private bool _directivityIsVisible;
        private bool _sourceGainIsVisible;
        /// <summary>
        /// Time of the last successful reset; UpdateContentTrigger ignores any call made within 400
        /// ms after it.
        /// </summary>
        private DateTime _resetTime;
        /// <summary>
        /// Both keys must be present in the parameters passed to OnViewInitializedAsync, which
        /// reads them with the dictionary indexer.
        /// </summary>
        public const string JabberIdKey = "JabberIdKey";
        public const string ContentTriggerIdKey = "ContentTriggerIdKey";

        public ProductMozartSourceEditPageModel(IProductList productList, IToneTouchManager toneTouchManager, IAppLoader appLoader, Lazy<INotificationManager> notificationManager, Lazy<ITinyMessengerHub> messenger, Lazy<ISheetManager> sheetManager) {
            // Starts one minute in the past so the 400 ms reset window in UpdateContentTrigger
            // cannot block the first edits.
            _resetTime = DateTime.Now.AddMinutes(-1);
            _productList = productList;
            _toneTouchManager = toneTouchManager;
            _appLoader = appLoader;
            _notificationManager = notificationManager;
            _sheetManager = sheetManager;
            PageTitle = FeatureResources.SourcesEditTitle;
            _messenger = messenger;
            _hasMappingChanged = false;
            // Five placeholders with ids Loading0 to Loading4 and empty names fill the grid before
            // presets arrive; GetListeningModesAsync replaces them only when the product returns
            // at least one preset.
            _soundModes = Enumerable.Range(0, 5).Select(i => CreateDefaultPresetViewModel(i, $"Loading{i}", string.Empty)).ToList();
            // The name is committed when the entry loses focus, through SaveName.
            _sourceCellVM = new FormFieldViewModel(new EntryInputViewModel {
                LostFocusCommand = new RelayCommand(SaveName)
            }) {
                Title = FeatureResources.InputTextFieldTypeName
            };
            _deepColourSwitchVM = new SwitchActionCellViewModel(FeatureResources.SourcesDeepColour);
            _cecSwitchVM = new SwitchActionCellViewModel(FeatureResources.SourcesCEC);
            // Slider range is -12 to 12 with 0 as the default, matching the 0 written on reset.
            SourceGainVM = new SettingSliderViewModel(FeatureResources.SourceGain, -12, 12, 0);
            // These display texts must match the strings in ConvertDirectivityValueToText and
            // ConvertDirectivityTextToValue exactly; the GeneralNone entry converts to null.
            DirectivityVM = new SelectInputViewModel(FeatureResources.GeneralDirectivity, new List<string>() {
                FeatureResources.GeneralNone,
                "Band on the wall",
                "Social",
                "Stereo"
            }, _sheetManager.Value);
            _resetButtonCommand = new RelayCommand(ResetSourceConfig);
        }

        public FormFieldViewModel SourceCellVM => _sourceCellVM;
        public SwitchActionCellViewModel DeepColourSwitchVM => _deepColourSwitchVM;
        public SwitchActionCellViewModel CECSwitchVM => _cecSwitchVM;
        public SettingSliderViewModel SourceGainVM { get; }
        public SelectInputViewModel DirectivityVM { get; }
        public bool DirectivityIsVisible {
            get => _directivityIsVisible;
            set => Set(ref _directivityIsVisible, value);
        }
        public bool SourceGainIsVisible {
            get => _sourceGainIsVisible;
            set => Set(ref _sourceGainIsVisible, value);
        }
        public RelayCommand ResetButtonCommand => _resetButtonCommand;
        public string ResetButtonText => FeatureResources.SourcesResetText;
        public string BodyText => FeatureResources.SourcesEditDescription;
        public string PresetHeaderText => FeatureResources.ProductSoundMode;
        public string ListeningPositionHeaderText => FeatureResources.GeneralListeningPosition;
        public string HdmiSettingsHeader => FeatureResources.GeneralHdmiSettings;
        public string VolumeSettingsHeader => FeatureResources.GeneralVolume;
        public string DirectivitySettingsHeader => FeatureResources.GeneralDirectivity;

        public List<GridSelectableItemViewModel> SoundModes {
            get => _soundModes;
            private set => Set(ref _soundModes, value);
        }
        public bool IsHdmiInput {
            get => _isHdmiInput;
            set => Set(ref _isHdmiInput, value);
        }

        public List<SelectableItemViewModel> ListeningPositionItems {
            get => _listeningPositionItems;
            private set => Set(ref _listeningPositionItems, value);
        }
        private INotificationManager NotificationManager => _notificationManager.Value;
        private GridSelectableItemViewModel SelectedSoundMode => SoundModes.FirstOrDefault(x => x.IsSelected);
        /// <summary>
        /// ListeningPositionItems stays null when the product returns no positions, hence the
        /// null-conditional here but not in SelectedSoundMode.
        /// </summary>
        private SelectableItemViewModel SelectedListeningPosition => ListeningPositionItems?.FirstOrDefault(x => x.IsSelected);
        private ITinyMessengerHub Messenger => _messenger.Value;

        /// <summary>
        /// Publishes only when both a listening position and a sound mode are selected, but clears
        /// the change flag in every case.
        /// </summary>
        public void SendSourceChangedAnalytics() {
            var listeningMode = SelectedListeningPosition?.Text;
            var soundMode = SelectedSoundMode?.Text;
            if (soundMode != null && listeningMode != null) {
                Messenger.Publish(SourcesAnalyticsMessage.DefaultMappingChanged(listeningMode, soundMode, _isHdmiInput));
            }
            _hasMappingChanged = false;
        }
        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters) {
            var jabberId = parameters[JabberIdKey];
            _contentTriggerId = parameters[ContentTriggerIdKey];
            _product = _productList.ResolveByJabberId(jabberId);
            // Source gain is shown only for software 3.4 or later, so 3.3 hides it and 3.4.1 shows
            // it; the same check gates the gain sent in SaveName and UpdateContentTrigger.
            SourceGainIsVisible = _product.ProductInfo.ProductSoftwareVersion() >= new Version(3, 4);
            DirectivityIsVisible = _product.ProductInfo.DeviceCloudConfiguration?.ProductImages?.UseShapeImage == true;
            return base.OnViewInitializedAsync(parameters);
        }

        /// <summary>
        /// Values are assigned before any handler is attached, so filling the form does not trigger
        /// UpdateContentTrigger. Failures are logged and swallowed, and the subscriptions after the
        /// try block run either way.
        /// </summary>
        protected override async Task OnDerivedLoadAsync() {
            try {
                if (_product is not null) {
                    _contentTriggers = await _product.ContentTrigger.GetContentTriggersAsync();
                    // A trigger with a null Id is treated as no match.
                    _selectedContentTrigger = _contentTriggers.FirstOrDefault(x => x.Id?.Equals(_contentTriggerId) ?? false);
                    SourceCellVM.ActionViewModel.Value = _selectedContentTrigger?.Title ?? string.Empty;
                    // The stored gain is truncated toward zero for the integer slider, so 2.7
                    // shows as 2 and -2.7 as -2.
                    SourceGainVM.Value = (int)(_selectedContentTrigger?.SourceGain ?? 0);
                    // The command is attached after Value is set so the initial assignment does
                    // not write back to the product.
                    SourceGainVM.ValueChangedCommand = new Command<int>(OnSourceGainChanged);
                    DirectivityVM.Value = ConvertDirectivityValueToText(_selectedContentTrigger?.Directivity);
                    DirectivityVM.ValueChangedCommand = new RelayCommand<string>(OnDirectivityChanged);
                    await GetHdmiSettingsAsync();
                    await GetListeningModesAsync();
                    await GetListeningPositionsAsync();
                }
            }
            catch (Exception e) {
                _logger.Warn($"Something went wrong retrieving the settings {e}");
            }
            DeepColourSwitchVM.ValueChanged += OnValueChanged;
            CECSwitchVM.ValueChanged += OnValueChanged;
            // By this point SoundModes may already have been replaced with the loaded presets, so
            // the handlers attach to the list that is on screen.
            SoundModes.ForEach(x => x.IsSelectedChanged += OnSoundModeIsSelectedChanged);
            ListeningPositionItems?.ForEach(x => x.IsSelectedChanged += OnListeningPositionIsSelectedChanged);
        }

        /// <summary>
        /// Detaches exactly the handlers attached on load; analytics are sent only if the last
        /// content trigger write succeeded.
        /// </summary>
        protected override Task OnDerivedUnloadAsync() {
            DeepColourSwitchVM.ValueChanged -= OnValueChanged;
            CECSwitchVM.ValueChanged -= OnValueChanged;
            SoundModes.ForEach(x => x.IsSelectedChanged -= OnSoundModeIsSelectedChanged);
            ListeningPositionItems?.ForEach(x => x.IsSelectedChanged -= OnListeningPositionIsSelectedChanged);
            if (_hasMappingChanged) {
                SendSourceChangedAnalytics();
            }
            return base.OnDerivedUnloadAsync();
        }

        /// <summary>
        /// Both switches share this handler, and SetHdmiSettingsAsync always sends both values, so
        /// toggling either one rewrites the full HDMI setting without waiting for it.
        /// </summary>
        private void OnValueChanged(object sender, bool e) {
            SetHdmiSettingsAsync().RunNonBlocking();
        }

        /// <summary>
        /// The slider value itself is read again inside UpdateContentTrigger; the argument is not
        /// used.
        /// </summary>
        private async void OnSourceGainChanged(int sourceGain) {
            _hasMappingChanged = await UpdateContentTrigger();
        }

        private async void OnDirectivityChanged(string directivty) {
            _hasMappingChanged = await UpdateContentTrigger();
        }

        private async Task GetListeningModesAsync() {
            // If the result is null or empty the placeholders stay in the grid and no preset is
            // preselected.
            _toneTouchPresets = await _toneTouchManager.GetPresetsAsync(_product, false, true);
            if (_toneTouchPresets?.Any() == true) {
                SoundModes = CreatePresets(false, false);
                // Preselects the preset whose Id equals the trigger's current listening mode id;
                // no selection is made when the trigger has no mode or no preset matches.
                if (_selectedContentTrigger?.ListeningMode?.Id is { } activeListeningModeId) {
                    var priorSelected = _soundModes.FirstOrDefault(x => x.Id == activeListeningModeId);
                    if (priorSelected != null) {
                        priorSelected.IsSelected = true;
                    }
                }
            }
        }

        private async Task GetListeningPositionsAsync() {
            var listeningPositions = await _product.ListeningPosition.GetAllListeningPositionsAsync();
            if (listeningPositions is not null) {
                // Positions with a null or empty name are skipped, and the one whose Id equals the
                // trigger's ListeningPositionId starts selected.
                ListeningPositionItems = listeningPositions
                    .Where(x => !string.IsNullOrEmpty(x.Name))
                    .Select(x => new SelectableItemViewModel(x.Id, x.Name, false, null) {
                        IsSelected = _selectedContentTrigger?.ListeningPositionId == x.Id
                    }).ToList();
            }
        }

        private async Task GetHdmiSettingsAsync() {
            if (_selectedContentTrigger is ContentTriggerItem contentTrigger) {
                // Only a trigger whose Categories contain exactly "Hdmi" is treated as HDMI; a
                // null category list counts as not HDMI.
                IsHdmiInput = contentTrigger.Categories?.Contains("Hdmi") ?? false;
                if (IsHdmiInput) {

                    var hdmiSettings = await _product.Sources.GetHdmiInputSettingsAsync(contentTrigger.Id);
                    DeepColourSwitchVM.Value = hdmiSettings?.DeepColorEnabled ?? false;
                    // The CEC switch shows the inverse of CecDisabled; when no settings come back,
                    // both switches end up off.
                    CECSwitchVM.Value = hdmiSettings?.CecDisabled == false;
                }
            }
        }

        private GridSelectableItemViewModel CreateDefaultPresetViewModel(int index, string id, string name) {
            return new GridSelectableItemViewModel(id, name);
        }
        private List<GridSelectableItemViewModel> CreatePresets(bool isDarkMode, bool isGamingMode) {
            var presets = new List<GridSelectableItemViewModel>();
            presets.AddRange(_toneTouchPresets.Select((x, i) => CreateDefaultPresetViewModel(i, x.Id, x.Name)).ToList());
            return presets;
        }
        /// <summary>
        /// Skips an empty name and sends a change only when the name differs from the stored title.
        /// The other fields come from the current selections and the trigger's stored gain and
        /// directivity rather than from the sliders, and the loader is stopped whether or not
        /// anything was sent.
        /// </summary>
        private async void SaveName() {
            if (string.IsNullOrEmpty(_sourceCellVM.ActionViewModel.Value)) { return; }
            _appLoader.SetLoadingState(PageLoadingState.Load(), nameof(SaveName));
            // When no preset is selected the id is sent as null rather than the 0 that TryParse
            // leaves behind.
            int.TryParse(SelectedSoundMode?.Id, out var soundModeId);
            if (_sourceCellVM.ActionViewModel.Value is string name && name is not null && !name.Equals(_selectedContentTrigger?.Title)) {
                await _product.ContentTrigger.ModifyContentTriggerAsync(_selectedContentTrigger?.Id, name, SelectedListeningPosition?.Id, SelectedSoundMode is not null ? soundModeId : null, null, _product.ProductInfo.ProductSoftwareVersion() >= new Version(3, 4) ? _selectedContentTrigger?.SourceGain : null, _selectedContentTrigger?.Directivity);
            }
            _appLoader.SetLoadingState(PageLoadingState.Stop());
        }

        /// <summary>
        /// After a successful reset, _resetTime is stamped before the selections are cleared, so
        /// the deselection events that follow fall inside the 400 ms window and do not write the
        /// cleared values back.
        /// </summary>
        private async void ResetSourceConfig() {
            _appLoader.SetLoadingState(PageLoadingState.Load(), nameof(ResetSourceConfig));
            if (await _product.ContentTrigger.ResetContentTriggerAsync(_selectedContentTrigger?.Id ?? string.Empty)) {
                _resetTime = DateTime.Now;
                this.SoundModes?.ForEach(x => x.IsSelected = false);
                this.ListeningPositionItems?.ForEach(x => x.IsSelected = false);
                SourceCellVM.ActionViewModel.Value = _selectedContentTrigger?.OriginalTitle ?? string.Empty;
                SourceGainVM.Value = 0;
                // Gain is reset to 0 and pushed to the product at once when this input is the one
                // currently playing.
                await UpdateCurrentSourceGainAsync(_selectedContentTrigger?.Id);
            }
            _appLoader.SetLoadingState(PageLoadingState.Stop());
        }
        private async Task SetHdmiSettingsAsync() {
            if (_selectedContentTrigger is not null) {
                var hdmiInput = new HdmiInputSettings() {
                    DeepColorEnabled = _deepColourSwitchVM.Value,
                    CecDisabled = !_cecSwitchVM.Value // Invert value from UI to match logic in settings
                };
                await _product.Sources.SetHdmiInputSettingsAsync(_selectedContentTrigger.Id?.Replace("tv://", string.Empty), hdmiInput);
            }
        }

        private async void OnListeningPositionIsSelectedChanged(object sender, bool e) {
            _hasMappingChanged = await UpdateContentTrigger();
        }

        private async void OnSoundModeIsSelectedChanged(object sender, bool e) {
            _hasMappingChanged = await UpdateContentTrigger();
        }

        private async Task<bool> UpdateContentTrigger() {
            // Example: a reset at 10:00:00.000 makes a call at 10:00:00.300 return false without
            // writing, while a call at 10:00:00.500 proceeds.
            if (_resetTime > DateTime.Now.AddMilliseconds(-400)) {
                return false;
            }
            int? soundMode = null;
            // A selected preset whose Id is not numeric is sent as no sound mode.
            if (int.TryParse(SelectedSoundMode?.Id, out var soundModeInt)) {
                soundMode = soundModeInt;
            }
            var uri = _selectedContentTrigger?.Id;
            // Gain and directivity are first applied live to the scene when this input is playing,
            // then the full mapping is stored; the returned success decides whether analytics are
            // sent on unload.
            await UpdateCurrentSourceGainAsync(uri);
            await UpdateDirectivtyAsync(uri);
            return await _product.ContentTrigger.ModifyContentTriggerAsync(
                    uri,
                    _sourceCellVM.ActionViewModel.Value,
                    SelectedListeningPosition?.Id,
                    soundMode,
                    null,
                    _product.ProductInfo.ProductSoftwareVersion() >= new Version(3, 4) ? (double)SourceGainVM.Value : null,
                    ConvertDirectivityTextToValue(DirectivityVM.Value));
        }

        private async Task UpdateCurrentSourceGainAsync(string uri) {
            if (_sourceGainIsVisible) {
                var deviceCurrentSource = uri?.Split("://")?.FirstOrDefault();
                var currentSource = await _product.Playback.GetSourceAsStringAsync();
                if (deviceCurrentSource == currentSource) {
                    await _product.SceneManager.SetSourceGainAsync(SourceGainVM.Value, deviceCurrentSource);
                }
            }
        }
        private async Task UpdateDirectivtyAsync(string uri) {
            // Directivity set to None converts to null and is not applied live; it is still sent
            // as null in the mapping.
            if (_directivityIsVisible && ConvertDirectivityTextToValue(DirectivityVM.Value) is not null) {
                var deviceCurrentSource = uri?.Split("://")?.FirstOrDefault();
                var currentSource = await _product.Playback.GetSourceAsStringAsync();
                if (deviceCurrentSource == currentSource) {
                    await _product.SceneManager.SetDirectivityAsync("shape", ConvertDirectivityTextToValue(DirectivityVM.Value));
                }
            }
        }

        /// <summary>
        /// Maps the product's directivity names to the display texts; null or any unknown value
        /// shows as None.
        /// </summary>
        private string ConvertDirectivityValueToText(string value) {
            return value switch {
                "BandOnTheWall" => "Band on the wall",
                "Following" => "Social",
                "Stereo" => "Stereo",
                _ => FeatureResources.GeneralNone
            };
        }

        /// <summary>
        /// Inverse of ConvertDirectivityValueToText; None and any text not listed become null.
        /// </summary>
        private string ConvertDirectivityTextToValue(string value) {
            return value switch {
                "Band on the wall" => "BandOnTheWall",
                "Social" => "Following",
                "Stereo" => "Stereo",
                _ => null
            };
        }
    }
}
