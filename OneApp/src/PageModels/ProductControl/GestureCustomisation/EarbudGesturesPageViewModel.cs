/*
 * Lets the user choose which function an earbud touch gesture triggers on a play product, and
 * writes that choice to the device. The constructor builds a command cell and a four-option radio
 * sheet from placeholder gesture data. Initializing the view with a jabber id resolves the
 * product, reads its current gesture, and refreshes the cell text and radio state. While the page
 * is loaded, battery changes enable or disable the cell. Radio changes are parsed back to a
 * function, sent to the device, then re-read to confirm the change.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.IoC;
using OneApp.Play.Api.Gestures;
using OneApp.Play.Interfaces;
using OneApp.RouteRegistration;
using OneApp.Components.MultiPageModals;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.PageModels.AccountManagement.Authentication;
using OneApp.PageModels.Common;
using OneApp.PageModels.Component;
using OneApp.PageModels.Legal.Agreements;
using OneApp.Services;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.ProductControl.GestureCustomisation
{
    [RouteRegistration(
        TemplateType = typeof(FixedArchetypeModel),
        Template = nameof(ParameterTemplate.In), 
        RequiredParameters = new[] { nameof(JabberIdParameterKey) })]
    [ViewModelRegistration()]
    public class EarbudGesturesPageViewModel : FixedArchetypeModel
    {
        // Route parameter key that carries the product's jabber id, read in
        // OnViewInitializedAsync.
        public const string JabberIdParameterKey = "JabberIdParameterKey";
        private readonly OneApp.Core.Interfaces.Managers.IAppManagers _appManagers;
        // Null until OnViewInitializedAsync resolves it, and stays null when the resolved product
        // is not an IPlayProduct; each device call checks it first.
        private OneApp.Play.Interfaces.IPlayProduct _playProduct;
        // Last gesture known from the device. SetGesture compares new picks and re-read results
        // against it.
        private OneApp.Play.Api.Gestures.HardwareUIData _currentGesture;
        private OneApp.Controls.ViewModels.ListItems.ActionCell.RadioGroupViewModel _radioViewModel;
        private RadioListSheetModel _radioSheetModel;
        private bool _canCustomizeGesture;
        private OneApp.Interfaces.ISheetManager _sheetManager;

        public OneApp.Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel
            CommandCellViewModel { get; }

        public bool CanCustomizeGesture
        {
            get => _canCustomizeGesture;
            private set => Set(ref _canCustomizeGesture, value);
        }

        private OneApp.Logging.ILogger _logger =
            OneApp.Logging.LoggerFactory.CreateLogger("EarbudGesturesPageViewModel");

        private OneApp.Utilities.Commands.GuardedRelayCommand OpenSelectionMenuCommand { get; }

        public EarbudGesturesPageViewModel(OneApp.Core.Interfaces.Managers.IAppManagers appManagers, OneApp.Interfaces.ISheetManager sheetManager)
        {
            _appManagers = appManagers;
            _sheetManager = sheetManager;
            // Placeholder until the device is read, so the cell value and the radio states
            // initially come from the default Function.
            _currentGesture = new HardwareUIData();
            PageTitle = Strings.FeatureResources.GeneralEarbudsGestures;
            OpenSelectionMenuCommand = new OneApp.Utilities.Commands.GuardedRelayCommand(OpenSelectionMenu);

            CommandCellViewModel = new OneApp.Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel(
                title: OneApp.Strings.FeatureResources.GiveControlCustomDuration,
                command: OpenSelectionMenuCommand,
                rightImage: OneApp.Core.Models.Images.ImageType.IconNext,
                leftImage: null,
                value: ConvertToString(_currentGesture.Function),
                isNotificationDotVisible: false,
                showDividerLine: false);


            // Must run in the constructor, because OnDerivedLoadAsync and OnDerivedUnloadAsync
            // subscribe on _radioViewModel and would hit null otherwise.
            CreateSheetList();

            _canCustomizeGesture = true;
        }

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            string jabberId;
            // A missing key leaves jabberId null instead of throwing.
            parameters.TryGetValue(JabberIdParameterKey, out jabberId);
            // The `as` cast yields null for any product that is not a play product, which turns
            // the later gesture and battery code into no-ops.
            _playProduct = _appManagers.ProductList.ResolveByJabberId(jabberId) as IPlayProduct;
            
            // Without a resolved product this is default data, not null, so reading Function below
            // is always possible.
            _currentGesture = await GetCurrentGestureAsync();
            _logger.Debug(() => $"Current gesture function is {_currentGesture.Function}");

            CommandCellViewModel.InfoValue = ConvertToString(_currentGesture.Function);
            // The radios were built from the placeholder gesture, so their checked state is
            // re-synced here to what the device reported.
            SetSelectedOption();
        }

        protected override Task OnDerivedLoadAsync()
        {
            if (_playProduct != null)
            {
                _playProduct.BatteryManager.BatteryChanged += OnBatteryChanged;
                // Called once with the current info so the cell state is correct before the first
                // event arrives.
                OnBatteryChanged(this, _playProduct.BatteryManager.CurrentBatteryInfo);
            }
            
            _radioViewModel.RadioSelectionHasChanged += OnRadioSelectionHasChanged;
            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            if (_playProduct != null)
            {
                _playProduct.BatteryManager.BatteryChanged -= OnBatteryChanged;
            }
            _radioViewModel.RadioSelectionHasChanged -= OnRadioSelectionHasChanged;
            return base.OnDerivedUnloadAsync();
        }

        private void OnBatteryChanged(object sender, ProductBatteryInfo batteryInfo)
        {
            // The cell is enabled only when both earbuds are reported connected. Null battery info
            // also lands in this branch, because the null-conditional gives null, which differs
            // from Both.
            if (batteryInfo?.GetEarbudConnectionType() != OneApp.Core.Models.Earbuds.EarbudsConnectionTypes.Both)
            {
                CommandCellViewModel.IsEnabled = false;
                CanCustomizeGesture = true;
            }
            else
            {
                CommandCellViewModel.IsEnabled = true;
                CanCustomizeGesture = false;
            }
        }

        private void SetSelectedOption()
        {
            foreach (var radio in _radioViewModel)
            {
                // Each function has one cell, so at most one radio ends up checked. If the device
                // reports Maestro_NoAction, which has no cell, all radios are cleared.
                if (radio.ItemData is HardwareUIPlayFunctionsEnum function)
                    radio.Value = function == _currentGesture.Function;
                else
                    radio.Value = false;
            }
        }

        private void CreateSheetList()
        {
            // Each cell's id is the enum member's name, which is the form ConvertToFunctionEnum
            // parses back into a function.
            _radioViewModel = new OneApp.Controls.ViewModels.ListItems.ActionCell.RadioGroupViewModel()
            {
                new OneApp.Controls.ViewModels.ListItems.ActionCell.RadioActionCellViewModel(HardwareUIPlayFunctionsEnum.Maestro_PlayNextTrack.ToString(),
                    OneApp.Strings.FeatureResources.GestureTrackForward, _currentGesture.Function == HardwareUIPlayFunctionsEnum.Maestro_PlayNextTrack, HardwareUIPlayFunctionsEnum.Maestro_PlayNextTrack),
                new OneApp.Controls.ViewModels.ListItems.ActionCell.RadioActionCellViewModel(HardwareUIPlayFunctionsEnum.Maestro_PlayPreviousTrack.ToString(),
                    OneApp.Strings.FeatureResources.GestureTrackBack, _currentGesture.Function == HardwareUIPlayFunctionsEnum.Maestro_PlayPreviousTrack, HardwareUIPlayFunctionsEnum.Maestro_PlayPreviousTrack),
                new OneApp.Controls.ViewModels.ListItems.ActionCell.RadioActionCellViewModel(HardwareUIPlayFunctionsEnum.Maestro_QueryDeviceStatus.ToString(),
                    OneApp.Strings.FeatureResources.GestureBatteryStatus, _currentGesture.Function == HardwareUIPlayFunctionsEnum.Maestro_QueryDeviceStatus, HardwareUIPlayFunctionsEnum.Maestro_QueryDeviceStatus),
                new OneApp.Controls.ViewModels.ListItems.ActionCell.RadioActionCellViewModel(HardwareUIPlayFunctionsEnum.Maestro_DVA.ToString(),
                    OneApp.Strings.FeatureResources.GestureVoiceAssistant, _currentGesture.Function == HardwareUIPlayFunctionsEnum.Maestro_DVA, HardwareUIPlayFunctionsEnum.Maestro_DVA),
            };

            // The sheet wraps this same radio group instance, so selections made in it raise the
            // event hooked in OnDerivedLoadAsync.
            _radioSheetModel = new RadioListSheetModel(OneApp.Strings.FeatureResources.OneTouchControlTitle,
                OneApp.Strings.FeatureResources.GestureCustomizationSheetDescription,
                _radioViewModel, null, string.Empty);
        }

        private async void OpenSelectionMenu()
        {
            await _sheetManager.DisplayRadioListSheetAsync(_radioSheetModel);
        }
        
        private void OnRadioSelectionHasChanged(object sender, string e)
        {
            // Text that does not parse falls back to Maestro_NoAction. That value then goes to
            // SetGesture like any other pick.
            var mapped = ConvertToFunctionEnum(e);
            _logger.Debug(() => $"Selected function: {mapped}");
            SetGesture(mapped);
        }
        
        private void ShowFailureNotification()
        {
            _appManagers.NotificationManager.ShowNotification(new NotificationMessage(
                OneApp.Strings.FeatureResources.GestureCustomizationFailureMessage,
                NotificationType.Failure));
        }

        private async void SetGesture(HardwareUIPlayFunctionsEnum function)
        {
            // The loading indicator covers the whole write and re-read, and is disposed on every
            // exit, including the early return below.
            using (PageLoader.CreateLoadingScope())
            {
                // Without a product or hardware UI manager, nothing is sent and no notification is
                // shown.
                if (_playProduct?.HardwareUI is var hardwareUIManager && hardwareUIManager != null)
                {
                    // Picking the already active function sends nothing to the device.
                    if (function == _currentGesture.Function)
                    {
                        _logger.Debug(() => "User selected the same current gesture, do nothing.");
                        return;
                    }

                    // Only the function varies here: the state is always Ready and the gesture is
                    // always both gestures.
                    var hardwareData = new HardwareUIData(
                        HardwareUIPlayStatesEnum.Maestro_Ready,
                        function,
                        HardwareUIPlayGesturesEnum.Maestro_BothGestures);
                    bool result = await hardwareUIManager.SetGestureAsync(hardwareData);
                    _logger.Debug(() => $"Gesture was set correctly on device: {result}");

                    if (result)
                    {
                        // Re-reads the device so a true result is confirmed against what the
                        // product actually reports.
                        var currentData = await GetCurrentGestureAsync();
                        // Example: the current gesture is PlayNextTrack and the user picks DVA. If
                        // the device accepts but still reports PlayNextTrack, the failure
                        // notification shows. In either case the value read back is adopted as
                        // current.
                        if (currentData.Function == _currentGesture.Function)
                        {
                            _logger.Debug(() => "Gesture was sent to device but didnt change");
                            ShowFailureNotification();
                        }

                        _currentGesture = currentData;
                        CommandCellViewModel.InfoValue = ConvertToString(_currentGesture.Function);
                    }
                    else
                    {
                        // On a false result, _currentGesture and the cell text keep their previous
                        // values.
                        ShowFailureNotification();
                    }
                }
            }
        }

        // Falls back to a default HardwareUIData instead of null when there is no product or no
        // hardware UI manager.
        private async Task<HardwareUIData> GetCurrentGestureAsync()
        {
            if (_playProduct?.HardwareUI is var manager && manager != null)
            {
                var currentGestureData = await manager.GetCurrentGestureAsync();
                _logger.Debug(() => $"Gesture read from product: {currentGestureData.Function}");
                return currentGestureData;
            }

            return new HardwareUIData();
        }

        // Maestro_NoAction maps to the "none" text. Any value not listed maps to an empty string,
        // so the cell shows nothing.
        private string ConvertToString(HardwareUIPlayFunctionsEnum function)
        {
            switch (function)
            {
                case HardwareUIPlayFunctionsEnum.Maestro_PlayNextTrack:
                    return OneApp.Strings.FeatureResources.GestureTrackForward;
                case HardwareUIPlayFunctionsEnum.Maestro_PlayPreviousTrack:
                    return OneApp.Strings.FeatureResources.GestureTrackBack;
                case HardwareUIPlayFunctionsEnum.Maestro_QueryDeviceStatus:
                    return OneApp.Strings.FeatureResources.GestureBatteryStatus;
                case HardwareUIPlayFunctionsEnum.Maestro_DVA:
                    return OneApp.Strings.FeatureResources.GestureVoiceAssistant;
                case HardwareUIPlayFunctionsEnum.Maestro_NoAction:
                    return OneApp.Strings.FeatureResources.GeneralNone;
                default:
                    return string.Empty;
            }
        }

        private HardwareUIPlayFunctionsEnum ConvertToFunctionEnum(string s)
        {
            // Enum.TryParse accepts member names such as "Maestro_DVA" and also numeric strings.
            // Null, empty or unknown text returns false and falls to Maestro_NoAction.
            if (Enum.TryParse(s, out HardwareUIPlayFunctionsEnum result))
                return result;
            else
                return HardwareUIPlayFunctionsEnum.Maestro_NoAction;
        }
    }
}
