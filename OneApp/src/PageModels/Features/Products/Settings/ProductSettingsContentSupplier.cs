/*
 * Builds the two groups of cells shown on a product's settings page and handles what happens when
 * those cells are used. The page asks for a standard group (GetStandardCategoryAsync) and a
 * specific group (GetSpecificCategoryAsync). Each cell is added only when the product's type,
 * capabilities, software version, build type or feature flags allow it, and every cell starts
 * disabled. Taps go through RelayCommands created once in the constructor, which either navigate
 * or start a setup flow; switch cells report back through SwitchCell_ValueChanged, which writes
 * the new value to the product. Some cells are kept in fields so that later calls (CheckProduct,
 * UpdateName, UpdateSoftwareIndicatorAsync, OnVADataChanged and the wear detection handlers) can
 * refresh their text or notification dot; those calls change nothing until the group methods have
 * built the cells. CleanUp undoes the constructor's event subscription and detaches the region
 * settings request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup.Modular;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Syrotec.Interfaces;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Managers.Session.SoftwareUpdate;
using OneApp.Core.Models;
using OneApp.Core.Models.Helpers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;

using OneApp.Core.Models.Product.WearDetection;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.ANC;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Core.Models.ProductControl;

using OneApp.Core.Models.Support;
using OneApp.Core.Models.VoiceAssistant;

using OneApp.Core.Providers;
using OneApp.Interfaces;

using OneApp.Logging;
using OneApp.Mozart.Features;
using OneApp.Mozart.Models;
using OneApp.PageModels.Features.ProductSetup.Generic;
using OneApp.Play.Interfaces;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;

using OneApp.Utilities;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Products.Settings
{
    /// <summary>
    /// Holds the per-product state for one settings page: the product, lazily resolved services,
    /// one command per destination, and references to the cells that are refreshed after the groups
    /// are built.
    /// </summary>
    public class ProductSettingsContentSupplier
    {
        #region Private fields

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSettingsContentSupplier));

        /// <summary>
        /// Upper bound, in seconds, on how long CheckProduct waits for the cast status and rename
        /// checks. With 5, the page gives up waiting after TimeSpan.FromSeconds(5), but the checks
        /// themselves keep running.
        /// </summary>
        private const int MaxCallWaitInS = 5;

        private readonly IProduct _product;
        private readonly IAppLoader _loadingManager;

        /// <summary>
        /// These services are wrapped in Lazy, so none of them is resolved until one of the private
        /// properties below (or a direct .Value read) first uses it.
        /// </summary>
        private readonly Lazy<IProductSetupInitializer> _productSetupInitializer;
        private readonly Lazy<IRegionalCapabilityService> _regionalCapabilityService;
        private readonly Lazy<ILanguageProvider> _languageProvider;
        private readonly Lazy<IProductGestureManager> _gestureManager;
        private readonly Lazy<IApplicationEvents> _applicationEvents;

        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;

        /// <summary>
        /// Commands built with CreateProductInfoCommand can execute only while
        /// CanDigDeeperInProductInformation returns true. Commands built with a plain RelayCommand,
        /// such as about, troubleshooting and support, have no such condition, so they still work
        /// when the product is offline.
        /// </summary>
        private readonly RelayCommand _navigateToSettingsCommand;
        private readonly RelayCommand _navigateToRemoteControlsCommand;
        private readonly RelayCommand _navigateToThirdPartyDevicesCommand;
        private readonly RelayCommand _navigateToBluetoothPairingsCommand;
        private readonly RelayCommand _navigateToGoogleCastCommand;
        private readonly RelayCommand _navigateToSpotifyConnectCommand;
        private readonly RelayCommand _navigateToConfigureCommand;
        private readonly RelayCommand _navigateToSoftwareCommand;
        private readonly RelayCommand _navigateToAboutCommand;
        private readonly RelayCommand _navigateToShapeInfoCommand;
        private readonly RelayCommand _navigateToShapeInitializeCommand;
        private readonly RelayCommand _navigateToColorPickerCommand;
        private readonly RelayCommand _navigationToTroubleshootCommand;
        private readonly RelayCommand _navigateToBatteryHealthCommand;
        private readonly RelayCommand _navigateToSoundSensitivityCommand;
        private readonly RelayCommand _naviateToLanguageSelectionCommand;
        private readonly RelayCommand _navigateToIntegrationsCommand;
        private readonly RelayCommand _navigateToAttachProductsCommand;
        private readonly RelayCommand _navigateToMozartEnvironmentCommand;
        private readonly RelayCommand _navigateToMozartBetaSoftwareOptInCommand;
        private readonly RelayCommand _navigateToSwapCaseCommand;
        private readonly RelayCommand _navigateToStandCalibration;
        private readonly RelayCommand _navigateToVoiceLanguageCommand;
        private readonly RelayCommand _navigateToTouchControlsCommand;
        private readonly RelayCommand _navigateToBluetoothManagementForPeripheralsCommand;
        private readonly RelayCommand _navigateToSupportCommand;
        private readonly RelayCommand _navigateToBluetoothPairingGuideCommand;
        private readonly RelayCommand _navigateToProductGuideCommand;
        private readonly RelayCommand _navigateToHiResAudioCommand;
        private readonly RelayCommand _navigateToAdvancedHiResAudioCommand;
        private readonly RelayCommand _navigateToVoicePromptsCommand;
        private readonly RelayCommand _navigateToDeviceManagementCommand;
        private readonly RelayCommand _navigateToSpatialCallsCommand;
        private readonly RelayCommand _navigateToLightSettingsCommand;
        private readonly RelayCommand _navigateToTVIntegrationCommand;

        /// <summary>
        /// Opens the wear detection radio sheet; it is used only by the wear detection cell built
        /// in GetSpecificCategoryAsync.
        /// </summary>
        private readonly RelayCommand _wearDetectCommand;
        private readonly Lazy<IFeatureFlagManager> _featureFlagManager;
        /// <summary>
        /// Worked out once in the constructor from the product's software family. The beta opt-in
        /// check in GetStandardCategoryAsync is the only place that reads them.
        /// </summary>
        private readonly bool _productIsMozart, _productIsDRATEDEX, _productIsZenith;

        /// <summary>
        /// Set only when GetStandardCategoryAsync adds the rename cell. While it is null,
        /// UpdateName returns at once.
        /// </summary>
        private CommandActionCellViewModel _friendlyNameItem;
        /// <summary>
        /// Set only when the software update cell is built. UpdateSoftwareIndicatorAsync leaves
        /// both dots untouched while this is null, including the case update dot.
        /// </summary>
        private CommandActionCellViewModel _productSoftwareItem;

        /// <summary>
        /// Ensures at most one software update check runs at a time. TryAccessGuard fails while a
        /// check is in progress, and the finally block in UpdateSoftwareIndicatorAsync releases the
        /// guard even if the check throws.
        /// </summary>
        private readonly SynchronizedAccessGuard _isCheckingForSoftwareUpdateGuard = new SynchronizedAccessGuard();

        /// <summary>
        /// The about, troubleshooting, support, guide and developer cells are kept here so
        /// EnableAlwaysEnabledSettings can turn them on without going through the whole group.
        /// </summary>
        private CommandActionCellViewModel _productAboutItem;
        private CommandActionCellViewModel _calranexSupportItem;
        private CommandActionCellViewModel _mozartEnvironmentItem;
        private CommandActionCellViewModel _mozartBetaSoftwareItem;
        private CommandActionCellViewModel _troubleshootingItem;
        private CommandActionCellViewModel _developerItem;
        /// <summary>
        /// Set by GetSpecificCategoryAsync. UpdateSoftwareIndicatorAsync uses it to show a dot and,
        /// when the case is stuck in update mode, to change its title.
        /// </summary>
        private CommandActionCellViewModel _caseUpdateItem;

        /// <summary>
        /// The switch titles below also act as keys. SwitchCell_ValueChanged and OnVADataChanged
        /// find the setting a switch belongs to by comparing its title with these strings, so
        /// renaming a cell means changing its field, not only the text passed to GetSwitchCell.
        /// </summary>
        private string _automaticStandby = FeatureResources.ProductControlAutomaticStandbySwitchTitle;
        private string _wirelessCharging = FeatureResources.ProductControlWirelessChargeSwitchTitle;
        private string _windNoiseForDebug = Unfinished.DH14.Text("Wind noise - debug");
        private string _windNoise = FeatureResources.WindGuard;
        private CommandActionCellViewModel _castItem;
        private string _adaptiveANC = FeatureResources.ProductControlAdvancedAncAdaptiveToggle;
        private CommandActionCellViewModel _touchControlsItem;
        private string _proximitySensor = FeatureResources.ProximitySensorLabel;


        /// <summary>
        /// Starts as an empty group so OnVADataChanged can search it safely before
        /// GetSpecificCategoryAsync has run. After that, it holds the group from the latest call.
        /// </summary>
        private GroupObservableCollection<ActionCellBaseViewModel> _specificCategory = new GroupObservableCollection<ActionCellBaseViewModel>(string.Empty, new List<ActionCellBaseViewModel>());

        /// <summary>
        /// Kept so OnWearDetectSelectionHasChanged can update the level text shown on the cell
        /// after a successful write.
        /// </summary>
        private CommandActionCellViewModel _wearDetectionActionCell;
        /// <summary>
        /// Started by StartRegionalSettingTask and awaited by NavigateToProductsWeb, so the web
        /// settings page can reuse a result that was fetched ahead of time. It stays null when the
        /// product cannot be assigned a region.
        /// </summary>
        private Task<ProductRegionSettings> _regionSettingsTask;
        /// <summary>
        /// Written by CheckProductCanBeRenamedAsync and read by NavigateToProductSettings. It stays
        /// false until that check has finished, so a tap on rename before then shows the error
        /// notification.
        /// </summary>
        private bool _canEditProductName;
        private CommandActionCellViewModel _productGuideItem;

        /// <summary>
        /// The most recent cast setup info, written by both LoadProductSourceInfoAsync and
        /// CheckIfCastIsEnabledAsync. NavigateToProductInfoCast reads its version right after
        /// refreshing it.
        /// </summary>
        private ChromeCastSetupInfo _chromecastSetupInfo;
        /// <summary>
        /// The last known wear detection level. It picks the preselected radio option and the text
        /// shown on the wear detection cell.
        /// </summary>
        private WearDetectionLevel _wearDetectionResult;
        /// <summary>
        /// Created in the constructor only for IBaldwinProduct products that support wear
        /// detection, and null otherwise. The wear detection methods reach it through
        /// null-conditional access.
        /// </summary>
        private RadioGroupViewModel _wearDetectRadioGroupViewModel;
        private ISheetManager _sheetManager;
        
        #endregion

        /// <summary>
        /// Throws for a null product, loader, setup initializer, regional service, app services,
        /// language provider, gesture manager or application events. The app managers, feature flag
        /// manager and sheet manager are stored without a check. _product must be assigned before
        /// the wear detection check below, because ProductCapabilities reads it.
        /// </summary>
        public ProductSettingsContentSupplier(IProduct product, IAppLoader loadingManager, IAppServices appServices, IAppManagers appManagers, Lazy<IProductSetupInitializer> productSetupInitializer, Lazy<IRegionalCapabilityService> regionalCapabilityService, Lazy<IFeatureFlagManager> featureFlagManager, Lazy<ILanguageProvider> languageProvider, Lazy<IProductGestureManager> gestureManager, Lazy<IApplicationEvents> applicationEvents, ISheetManager sheetManager)
        {
            _product = product.ThrowIfParameterIsNull(nameof(product));
            _loadingManager = loadingManager.ThrowIfParameterIsNull(nameof(loadingManager));
            _productSetupInitializer = productSetupInitializer.ThrowIfParameterIsNull(nameof(productSetupInitializer));
            _regionalCapabilityService = regionalCapabilityService.ThrowIfParameterIsNull(nameof(regionalCapabilityService));
            _appServices = appServices.ThrowIfParameterIsNull(nameof(appServices));
            _appManagers = appManagers;
            _languageProvider = languageProvider.ThrowIfParameterIsNull(nameof(languageProvider));
            _gestureManager = gestureManager.ThrowIfParameterIsNull(nameof(gestureManager));
            _applicationEvents = applicationEvents.ThrowIfParameterIsNull(nameof(applicationEvents));
            _featureFlagManager = featureFlagManager;
            _sheetManager = sheetManager;

            _navigateToSettingsCommand = CreateProductInfoCommand(NavigateToProductSettings);
            _navigateToRemoteControlsCommand = CreateProductInfoCommand(NavigateToRemoteControlsAsync);
            _navigateToThirdPartyDevicesCommand = CreateProductInfoCommand(NavigateToThirdPartyDevices);
            _navigateToBluetoothPairingsCommand = CreateProductInfoCommand(NavigateToBluetoothPairings);
            _navigateToGoogleCastCommand = CreateProductInfoCommand(NavigateToProductInfoCast);
            _navigateToSpotifyConnectCommand = CreateProductInfoCommand(NavigateToSpotifyConnectInstructions);
            _navigateToSoftwareCommand = CreateProductInfoCommand(NavigateToProductInfoSoftware);
            // The about command has no CanExecute condition, so the about cell can still be used
            // when CanDigDeeperInProductInformation returns false.
            _navigateToAboutCommand = new RelayCommand(NavigateToProductInfoAbout);
            _navigateToConfigureCommand = CreateProductInfoCommand(NavigateToConfigure);
            _navigateToShapeInfoCommand = CreateProductInfoCommand(NavigateToShapeInfo);
            _navigateToShapeInitializeCommand = CreateProductInfoCommand(NavigateToShapeInitialize);
            _navigateToColorPickerCommand = CreateProductInfoCommand(NavigateToColorPicker);
            _navigationToTroubleshootCommand = new RelayCommand(NavigateToTroubleshoot);
            _navigateToBatteryHealthCommand = CreateProductInfoCommand(NavigateToBatteryHealth);
            _navigateToSoundSensitivityCommand = new RelayCommand(NavigateToSoundSensitivity);
            _navigateToIntegrationsCommand = new RelayCommand(NavigateToIntegrations);
            _navigateToAttachProductsCommand = CreateProductInfoCommand(NavigateToAttachProducts);
            _naviateToLanguageSelectionCommand = new RelayCommand(NavigateToLanguageSelection);
            _navigateToMozartEnvironmentCommand = CreateProductInfoCommand(NavigateToMozartEnvironment);
            _navigateToMozartBetaSoftwareOptInCommand = CreateProductInfoCommand(NavigateToMozartBetaSoftwareOptIn);
            _navigateToSwapCaseCommand = new RelayCommand(NavigateToSwapCase);
            _navigateToStandCalibration = new RelayCommand(NavigateToStandCalibration);
            _navigateToVoiceLanguageCommand = new RelayCommand(NavigateToVoiceLanguage);
            _navigateToTouchControlsCommand = new RelayCommand(NavigateToTouchControls);
            _navigateToSupportCommand = new RelayCommand(NavigateToSupport);
            _navigateToBluetoothManagementForPeripheralsCommand = new RelayCommand(NavigateToBluetoothManagementForPeripheral);
            _navigateToBluetoothPairingGuideCommand = new RelayCommand(NavigateToBluetoothPairingGuide);
            _navigateToProductGuideCommand = new RelayCommand(NavigateToProductGuide);
            _navigateToHiResAudioCommand = new RelayCommand(NavigateToHiResAudio);
            _navigateToAdvancedHiResAudioCommand = new RelayCommand(NavigateToAdvancedHiResAudio);
            _navigateToVoicePromptsCommand = new RelayCommand(NavigateToVoicePrompts);
            _navigateToDeviceManagementCommand = new RelayCommand(NavigateToDeviceManagement);
            _navigateToSpatialCallsCommand = new RelayCommand(NavigateToSpatialCalls);
            _navigateToLightSettingsCommand = new RelayCommand(NavigateToLightSettings);
            _navigateToTVIntegrationCommand = new RelayCommand(NavigateToTVIntegration);
            _wearDetectCommand = new RelayCommand(OpenWearDetectSheet);

            // This subscription is removed in CleanUp, which tests the same conditions plus a null
            // check on the group.
            if (ProductCapabilities?.PortableAudioCapabilities.SupportsWearDetection == true && _product is IBaldwinProduct)
            {
                _wearDetectRadioGroupViewModel = new RadioGroupViewModel("");
                _wearDetectRadioGroupViewModel.RadioSelectionHasChanged += OnWearDetectSelectionHasChanged;
            }

            // With a null product, each of these comparisons gives false, so all three flags stay
            // false.
            _productIsMozart = _product?.ProductType.ProductSoftware == ProductSoftware.Mozart;
            _productIsZenith = _product?.ProductType.ProductSoftware == ProductSoftware.Zenith;
            // Any of these software families counts as DRATEDEX, and each of them qualifies for the
            // beta opt-in cell.
            _productIsDRATEDEX = _product?.ProductType.ProductSoftware is ProductSoftware.Syrotec or ProductSoftware.Play or ProductSoftware.Hawking or ProductSoftware.Abba or ProductSoftware.Asius or ProductSoftware.Gauss;
        }

        /// <summary>
        /// Null when there is no product, so callers that use ?. get null, and callers that compare
        /// with == true treat it as unsupported.
        /// </summary>
        private Capabilities ProductCapabilities => _product?.ProductType.Capabilities;

        private bool IsPortableAudioProduct => _product?.IsPortableProduct ?? false;

        private IProductSetupInitializer ProductSetupInitializer => _productSetupInitializer.Value;

        private IProductDeviceInfoManager DeviceInfoManager => _product?.DeviceInfo;

        private IRegionalCapabilityService RegionalCapabilityService => _regionalCapabilityService.Value;

        private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;

        /// <summary>
        /// Call this when the page goes away.
        /// </summary>
        public void CleanUp()
        {
            // A region request that is still running is handed to BackgroundTask.RunNonBlocking
            // with a callback that logs the exception if it fails, instead of being left
            // unobserved.
            if (_regionSettingsTask?.IsCompleted == false)
            {
                BackgroundTask.RunNonBlocking(_regionSettingsTask, e => _logger.Error(e, "Failed getting region task"));
            }

            if(ProductCapabilities?.PortableAudioCapabilities.SupportsWearDetection == true && _product is IBaldwinProduct  && _wearDetectRadioGroupViewModel != null)
            {
                _wearDetectRadioGroupViewModel.RadioSelectionHasChanged -= OnWearDetectSelectionHasChanged;
            }
        }

        /// <summary>
        /// Refreshes the rename cell's value from the product's current friendly name. CheckProduct
        /// calls it after its checks.
        /// </summary>
        public void UpdateName()
        {
            if (_friendlyNameItem == null)
            {
                return;
            }

            var productName = _product?.ProductInfo?.FriendlyName;
            // Names longer than 25 characters are cut to their first 22 characters plus "..". For
            // example, a 30-character name becomes 24 characters, a 25-character name is shown
            // unchanged, and a null name shows as an empty string. The ?: operator binds more
            // loosely than ??, so the null fallback applies only to the else branch.
            _friendlyNameItem.InfoValue = productName?.Length > 25 ? productName.Substring(0, 22) + ".." : productName ?? string.Empty;
        }

        /// <summary>
        /// Turns on the cells that should work even when the product cannot be reached: about,
        /// troubleshooting, Calranex support, product guide and developer. Cells that were never built
        /// are skipped.
        /// </summary>
        public void EnableAlwaysEnabledSettings()
        {
            if (_productAboutItem != null)
            {
                _productAboutItem.IsEnabled = true;
            }

            if (_troubleshootingItem != null)
            {
                _troubleshootingItem.IsEnabled = true;
            }

            if (_calranexSupportItem != null)
            {
                _calranexSupportItem.IsEnabled = true;
            }

            if (_productGuideItem != null)
            {
                _productGuideItem.IsEnabled = true;
            }

            if (_developerItem != null)
            {
                _developerItem.IsEnabled = true;
            }
        }

        /// <summary>
        /// Starts fetching the region settings early, so that opening the web settings later does
        /// not wait for the whole request.
        /// </summary>
        public void StartRegionalSettingTask()
        {
            // The request starts only when the product supports this feature and also supports
            // assigning a region. Otherwise _regionSettingsTask keeps its previous value.
            if (_product?.ProductType?.Capabilities.BnrCapabilities.SupportsBnr == true && _product?.ProductType?.Capabilities.BnrCapabilities.BnrSupportsAssigningRegion == true)
            {
                _regionSettingsTask = _product.RegionManager.GetSettingsAsync();
                // If the region manager returns no task, there is nothing to observe, and
                // NavigateToProductsWeb will pass null region details.
                if (_regionSettingsTask == null)
                {
                    return;
                }

                BackgroundTask.RunNonBlocking(_regionSettingsTask, ex => _logger.Warn(ex, "Getting regionsettings failed"));
            }
        }

        /// <summary>
        /// Updates the notification dots on the software update and case update cells. It does
        /// nothing when the product is disconnected, or when another check already holds the guard;
        /// in that case the call returns at once instead of waiting.
        /// </summary>
        public async Task UpdateSoftwareIndicatorAsync()
        {
            if (_product?.IsConnected == true && _isCheckingForSoftwareUpdateGuard.TryAccessGuard())
            {
                try
                {
                    // Check for software updates
                    if (_productSoftwareItem != null)
                    {
                        // The update session decides whether an update exists. The same result
                        // feeds the product dot and the case dot.
                        var updateSessionProductInfo = await _appManagers.SessionManager.UpdateSession.DoesThisProductHaveAnUpdateAsync(_product, false);

                        _productSoftwareItem.IsNotificationDotVisible = updateSessionProductInfo.ProductHasUpdate;
                        if (_caseUpdateItem != null)
                        {
                            // The case dot is shown for a pending case update and also when the
                            // case is stuck in firmware update mode.
                            _caseUpdateItem.IsNotificationDotVisible = updateSessionProductInfo.HasCaseUpdateOrStuckInFotaMode;
                            // The title is switched to the continue-update text when this flag is
                            // set. It is not changed back here if the flag later clears.
                            if (updateSessionProductInfo.CaseStuckInFotaMode)
                            {
                                _caseUpdateItem.Title = FeatureResources.SoftwareUpdateCaseContinueUpdateFromFotaMode;
                            }
                        }
                    }
                }
                finally
                {
                    _isCheckingForSoftwareUpdateGuard.Exit();
                }
            }
        }

        /// <summary>
        /// Fire-and-forget refresh, run after the groups exist. It fills in the cast cell's Enabled
        /// or Disabled text, works out whether renaming is allowed, and then refreshes the name.
        /// Callers cannot await it. It returns early only when the connection manager reports that
        /// the product is disconnected.
        /// </summary>
        public async void CheckProduct()
        {
            if (_product?.ConnectionManager.IsConnected == false)
            {
                return;
            }

            var castSubtitle = string.Empty;
            // Decided first, because LoadProductSourceInfoAsync returns an empty string for
            // products that cannot cast.
            var productCanCast = await CheckCastAsync(_product.ProductType);

            // Task.WhenAny finishes with whichever task ends first: the 5-second delay, or both
            // checks together. If the checks take longer, the cast cell gets whatever castSubtitle
            // holds at that point, usually still the empty string. The unfinished rename check can
            // still set _canEditProductName later.
            await Task.WhenAny(Task.Delay(TimeSpan.FromSeconds(MaxCallWaitInS)),
                Task.WhenAll(Task.Run(async () =>
                {
                    // Run on the thread pool. castSubtitle is captured by the lambda and written
                    // from there, and it is read once the wait above ends.
                    castSubtitle = await LoadProductSourceInfoAsync(_product, productCanCast);
                }), CheckProductCanBeRenamedAsync()));

            if (_castItem != null)
            {
                _castItem.InfoValue = castSubtitle;
            }

            UpdateName();
        }

        /// <summary>
        /// Builds the General group. The order of the Add calls is the order the cells are shown
        /// in. isSecondaryProduct hides the product environment cell and the Mozart beta opt-in for
        /// secondary products. mozartBetaSoftwareFlag lets the beta opt-in appear outside internal
        /// and debug builds. Each call creates new cells and overwrites the fields that refer to
        /// them.
        /// </summary>
        public async Task<GroupObservableCollection<ActionCellBaseViewModel>> GetStandardCategoryAsync(bool isSecondaryProduct, bool mozartBetaSoftwareFlag)
        {
            var category = new GroupObservableCollection<ActionCellBaseViewModel>(string.Empty, new List<ActionCellBaseViewModel>())
            {
                // The page enables its General and Support groups' cells when the product is reachable.
                TypeName = SupportCategory.General.ToString()
            };

            // General settings
            var canRenameProduct = ProductTypeFactory.GetByProductInfo(_product?.ProductInfo)?.Capabilities.TypeCapabilities?.EnableRenaming(_product?.ProductInfo) == true;
            // When product control offers a Rename link, the rename cell is left out here, so the
            // entry is not shown twice. A product that can't be selected never shows its control page.
            var showsProductControl = _product?.CanBeSelected == true || _product?.ProductType?.Capabilities.DranoLorCapabilities.ShowOverrideCanBeSelected == true;
            // && short-circuits, so ProductControlConfigurations is read only when
            // showsProductControl is true, and that is only possible with a non-null product.
            var hasProductControlRenameLink = showsProductControl && _product.ProductControlConfigurations?.Links.Contains(ProductControlLinkTypes.Rename) == true;

            if (canRenameProduct && !hasProductControlRenameLink)
            {
                // The full friendly name is shown at first. UpdateName shortens it later, when
                // CheckProduct runs.
                _friendlyNameItem = GetCommand(FeatureResources.ProductInfoNameLabel, _navigateToSettingsCommand, _product?.ProductInfo?.FriendlyName);
                category.Add(_friendlyNameItem);
            }

            // The helpers add their cells in this order. The voice language and event prompt cells
            // use the same title, and so do the gesture customisation and touch controls cells, so
            // two cells with the same title can appear when both capabilities are present.
            AddVoiceLanguageIfAny(category);
            AddGestureCustomisationIfAny(category);
            AddEventPromptCustomisationIfAny(category);

            // Awaited one after the other. The touch controls cell waits for the product to report
            // its gesture lock states before it is added.
            await AddTouchControlsAsync(category);
            await AddBluetoothManagementForPeripheralsAsync(category);

            // The software update cell is left out for products that update in the background, and
            // also when product control already offers a software update link. In either case
            // _productSoftwareItem is not set by this call.
            if (_product?.ProductInfo.SupportsBackgroundUpdates() != true)
            {
                if (!showsProductControl || _product.ProductControlConfigurations?.Links.Contains(ProductControlLinkTypes.SoftwareUpdate) != true)
                {
                    // Software update
                    _productSoftwareItem = GetCommand(FeatureResources.SoftwareUpdate, _navigateToSoftwareCommand);
                    category.Add(_productSoftwareItem);
                }
            }

            // Cast needs both the product capability and regional availability. CheckProduct
            // repeats this check later, when it fills in the cell's value.
            var castCapable = await CheckCastAsync(_product?.ProductType);
            if (castCapable)
            {
                _castItem = GetCommand("Google Cast", _navigateToGoogleCastCommand);
                category.Add(_castItem);
            }

            if (_product?.ProductType.Capabilities.DranoLorCapabilities.SupportsSpotifyConnect == true)
            {
                category.Add(GetCommand(FeatureResources.PageTitlsolleDexSpotify, _navigateToSpotifyConnectCommand));
            }

            if (ProductCapabilities?.SetupCapabilities.SupportsColorPicker == true)
            {
                category.Add(GetCommand(FeatureResources.ProductInfoColorPicker, _navigateToColorPickerCommand));
            }

            // Web
            if (ProductCapabilities?.BnrCapabilities.SupportsWebSettings == true)
            {
                category.Add(GetCommand(FeatureResources.ProductsContextMenuSettings, _navigateToConfigureCommand));
            }

            if (ProductCapabilities?.TypeCapabilities.SupportsTroubleShooting == true)
            {
                _troubleshootingItem = GetCommand(FeatureResources.TroubleshootTitle, _navigationToTroubleshootCommand);
                category.Add(_troubleshootingItem);
            }

            // Battery
            if (_product?.ProductInfo != null &&  
                ProductCapabilities?.TypeCapabilities.HasBatteryHealth(_product?.ProductInfo) == true &&
                ProductTypeFactory.GetByProductInfo(_product?.ProductInfo) !=
                ProductTypeFactory.AllProducts.Jalnoro_A5)
            {
                category.Add(GetCommand(FeatureResources.BatteryAndChargingTitle,
                    _navigateToBatteryHealthCommand));
            }

            // The environment cell is shown only in internal or debug builds, and only for
            // Mozart-capable products that are not secondary.
            if (StaticBuildTypeManager.IsInternalOrDebug &&
                ProductTypeFactory.GetByProductInfo(_product?.ProductInfo)?.Capabilities.TypeCapabilities
                    .SupportsMozart == true &&
                isSecondaryProduct == false)
            {
                _mozartEnvironmentItem = GetCommand("Product Environment",
                    _navigateToMozartEnvironmentCommand);
                category.Add(_mozartEnvironmentItem);
            }

            // The beta opt-in is shown in internal or debug builds, or when the caller's flag is
            // set. Mozart products qualify only when they are primary, while DRATEDEX and Zenith
            // qualify either way.
            if (StaticBuildTypeManager.IsInternalOrDebug || mozartBetaSoftwareFlag)
            {
                // For example, with the flag set, a secondary Mozart product gets no cell, while a
                // secondary Zenith or DRATEDEX product still does.
                if ((_productIsMozart && isSecondaryProduct == false) ||
                    _productIsDRATEDEX || _productIsZenith)
                {
                    _mozartBetaSoftwareItem = GetCommand(FeatureResources.ProductBetaOptIn, _navigateToMozartBetaSoftwareOptInCommand);
                    category.Add(_mozartBetaSoftwareItem);
                }
            }

            // The three Calranex headset types get an external support link and an in-app contact
            // cell.
            if (_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.Calranex980) == true ||
                _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950) == true ||
                _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS) == true)
            {
                // This cell opens an external web page in the system browser, with a support arrow
                // icon instead of the default right arrow. The cell after it opens the in-app
                // contact form.
                _calranexSupportItem = GetCommand("Calranex Support", new RelayCommand(BrowseToExternalSupportPage), null, ImageType.SupportArrow);
                category.Add(_calranexSupportItem);
                category.Add(GetCommand(FeatureResources.GeneralSupport, _navigateToSupportCommand));
            }

            if (_product?.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven) == true)
            {
                // The lambda reads the product's JabberId when the cell is tapped, not when the
                // cell is built.
                category.Add(GetCommand(FeatureResources.TroubleshootButtonSendLogs, new RelayCommand(() => _appServices.Navigation.NavigateToTroubleshootSendLogs(_product?.ProductInfo?.JabberId))));
            }

            AddSimulationProductConfigurationIfDemo(category);

            // A null result from the mapper becomes an empty list, so both Any checks below return
            // false and neither guide cell is added.
            var suggestions = ProductGuideMapper.GetProductGuides(_product?.ProductType) ?? new List<ProductGuide>();
            var showBluetoothPairingGuide = suggestions.Any(x => x.Type == ProductGuideType.BluetoothPairing);
            // Every guide type except Detailed and Simplified counts here, BluetoothPairing
            // included. For example, a list holding only a BluetoothPairing guide adds both the
            // pairing cell and the guide cell, while a list holding only Detailed adds neither.
            var showProductGuide = suggestions.Any(x => x.Type is not (ProductGuideType.Detailed or ProductGuideType.Simplified));
            if (showBluetoothPairingGuide)
            {
                category.Add(GetCommand(FeatureResources.ProductSupportBluetoothPairingLabel, _navigateToBluetoothPairingGuideCommand));
            }

            if (showProductGuide)
            {
                _productGuideItem = GetCommand( FeatureResources.PageTitlsolleDexGuide, _navigateToProductGuideCommand);
                category.Add(_productGuideItem);
            }

            // About
            _productAboutItem = GetCommand(FeatureResources.ProductInfoAboutLabel, _navigateToAboutCommand);
            category.Add(_productAboutItem);

            // Developer
            var canShowDeveloperSettings = (StaticBuildTypeManager.IsInternalOrDebug || FeatureFlagManager.IAmDeveloperEnabled(EvaluationContext.WithoutProductContext)) &&
                                           _product?.ProductType.Capabilities.TypeCapabilities.SupportsBaldwin == true;
            Unfinished.Maintenance.TODO("Too many check for debug here - and can we remove the support baldwin");
            // In a Debug build, the developer cells appear even when canShowDeveloperSettings is
            // false.
            if (canShowDeveloperSettings || StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug)
            {
                // A separator row: it has no command, an empty value and no image.
                category.Add(GetCommand("----", null, string.Empty, ImageType.None));
                _developerItem = GetCommand("Developer options [Internal Use]", new GuardedRelayCommand(NagivateToDeveloperOptions));
                category.Add(_developerItem);
            }

            return category;
        }

        /// <summary>
        /// Builds the Support group and keeps it in _specificCategory. Unlike the standard group,
        /// it reads the product directly without a null check, so it needs a non-null product.
        /// Several cells await reads from the device before they are added, so the time this takes
        /// depends on the product responding.
        /// </summary>
        public async Task<GroupObservableCollection<ActionCellBaseViewModel>> GetSpecificCategoryAsync()
        {
            var typeCapabilities = _product.ProductType.Capabilities.TypeCapabilities;
            var portableAudioCapabilities = _product.ProductType.Capabilities.PortableAudioCapabilities;

            var category = new GroupObservableCollection<ActionCellBaseViewModel>(string.Empty, new List<ActionCellBaseViewModel>())
            {
                TypeName = SupportCategory.Support.ToString()
            };

            // Shape
            if (_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.JalnoRoShape) == true)
            {
                category.Add(GetCommand(FeatureResources.ShapeConfigurationInfoTitle, _navigateToShapeInfoCommand));
            }

            // The shape setup cell is added for this product type only when it is reachable and
            // reports at least one amplifier tile online. A null status makes the comparison
            // false.
            if (_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.EZ4) == true &&
                _product?.IsReachable == true)
            {
                var numberOfSpeakers = await _product.Output.GetJalnoroShapeStatusAsync();

                if (numberOfSpeakers?.AmplifierTilesOnline > 0)
                {
                    category.Add(GetCommand(FeatureResources.SetupUpShape, _navigateToShapeInitializeCommand));
                }
            }

            // Remote
            if (ProductCapabilities?.BnrCapabilities.SupportsRemoteControls == true)
                category.Add(GetCommand(FeatureResources.ProductInfoRemoteControls, _navigateToRemoteControlsCommand));

            // A stand cell appears whenever the proxy link type maps to a stand. Floor stands and
            // wall mounts get different titles but share the calibration command.
            if (StandTypeHelper.GetStandType(_product?.ProductInfo?.ProxyLinkType) != Core.Models.Product.TVStand.StandType.None)
            {
                var standTypeText = StandTypeHelper.IsFloorStand(_product?.ProductInfo?.ProxyLinkType) ? FeatureResources.MotorisedFloorStand : FeatureResources.MotorisedWallMount;

                // Stand stuff
                category.Add(GetCommand(standTypeText, _navigateToStandCalibration));
            }

            // Pairings
            if (ProductCapabilities?.TypeCapabilities.SupportsBluetoothPairings == true)
            {
                category.Add(GetCommand(FeatureResources.PairedDevicesTitle, _navigateToBluetoothPairingsCommand));
            }

            // Third party devices
            if (_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.CA44) == true)
            {
                category.Add(GetCommand(Unfinished.CA44.Text("Third Party Devices"), _navigateToThirdPartyDevicesCommand));
            }

            // LG extra

            if (_product.ProductType.Capabilities.BnrCapabilities.SupportsLGIntegration)
            {
                category.Add(GetCommand(FeatureResources.ProductInfoDisplayIntegrationHeader, _navigateToIntegrationsCommand));
            }

            // Only if a Jalnoro Edge and has EdgeBracket enabled
            if (_product?.ProductType.Equals(ProductTypeFactory.AllProducts.JalnoRoEdge) == true &&
                MozartProductFeatures.EdgeBracket.IsEnabled(_product?.ProductInfo, _product?.ProductType))
            {
                category.Add(GetCommand(FeatureResources.VolumeControlByRollLabel, _navigateToSoundSensitivityCommand));
            }

            if (_product.ProductType.Capabilities.PortableAudioCapabilities.SupportsVoiceAssistantLocale)
            {
                category.Add(GetCommand(FeatureResources.ProductSetupChooseAlexaLanguageHeader, _naviateToLanguageSelectionCommand));
            }

            if (_product.ProductType.Capabilities.PortableAudioCapabilities.SupportsReadyForGoogleAssistant)
            {
                category.Add(GetCommand(FeatureResources.PageTitleGoogleVoiceAssistant, new RelayCommand(() => _appServices.Navigation.NavigateToPortableProductToggleGVA(_product.ProductInfo.JabberId))));
            }

            if (_product.ProductType.Capabilities.SetupCapabilities.RequireSpecialBleSetup)
            {
                category.Add(GetCommand(FeatureResources.ControlledProductsEditLabel, _navigateToAttachProductsCommand));
            }

            AddCaseSwapIfSupported(category);

            AddEarbudSwapIfSupported(category);
            // Products that support Syrotec get no case-update cell here, even when the case can
            // be updated.
            if (_product.ProductType.Capabilities.PortableAudioCapabilities.CanUpdateCase && !typeCapabilities.SupportsSyrotec)
            {
                _caseUpdateItem = GetCommand(FeatureResources.PageTitleCaseUpdate, new GuardedRelayCommand(NavigateToCaseUpdate));
                category.Add(_caseUpdateItem);
            }

            if (typeCapabilities.SupportsVoicePrompts)
            {
                category.Add(GetCommand(FeatureResources.GeneralVoicePrompts, _navigateToVoicePromptsCommand, FeatureResources.UpdatsolleDexStatusComingLater));
            }

            if (typeCapabilities.SupportsBluetoothDeviceManagement)
            {
                category.Add(GetCommand(FeatureResources.DeviceHistoryTitle, _navigateToDeviceManagementCommand, FeatureResources.UpdatsolleDexStatusComingLater));
            }

            // The spatial calls and call settings cells share one title but depend on the product
            // type, Syrotec or Play, so only one of them appears.
            if (ProductCapabilities.SoundCapabilities.SupportsSpatialAudioCallsSettings && _product is ISyrotecProduct)
            {
                category.Add(GetCommand(FeatureResources.ProductANCInCallTitle, _navigateToSpatialCallsCommand));
            }

            // One light settings cell is added when any of the three light features is present,
            // including a logo light that depends on ProductInfo.
            if (ProductCapabilities.TypeCapabilities.SupportsProximitySensor ||
                ProductCapabilities.TypeCapabilities.SupportsLEDBar ||
                ProductCapabilities.TypeCapabilities.SupportsLogoLight(_product?.ProductInfo))
            {
                category.Add(GetCommand(FeatureResources.GeneralLight, _navigateToLightSettingsCommand));
            }

            if (_product.ProductType.Capabilities.SetupCapabilities.SupportsLGIntegration)
            {
                category.Add(GetCommand(FeatureResources.GeneralEnableRalvinexModeLG, _navigateToTVIntegrationCommand));
            }

            // Checks IPlayProduct, while the spatial calls cell above checks ISyrotecProduct.
            if (ProductCapabilities.SoundCapabilities.SupportsCallSettings && _product is IPlayProduct)
            {
                category.Add(GetCommand(FeatureResources.ProductANCInCallTitle, new RelayCommand(NavigateToCallSettings)));
            }

            if (_product.ProductType.Capabilities.PortableAudioCapabilities.SupportsAdvancedSound)
            {
                // For one product type, the cell uses the case streaming title and the advanced
                // command. Its value reads "requires software update" unless the current software
                // version already has the zero-day update; a null value means no info text. Every
                // other product with advanced sound gets the hi-res audio cell.
                category.Add(_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.DE16) == true ? GetCommand(FeatureResources.CaseStreamningTitle, _navigateToAdvancedHiResAudioCommand, _product.ProductType.Capabilities.PortableAudioCapabilities.HasZeroDayUpdate(_product.ProductInfo.ProductSoftwareVersion()) ? null : FeatureResources.GeneralRequiresSoftwareUpdate) :
                    // Hires Audio
                   GetCommand(FeatureResources.GeneralHiResAudio, _navigateToHiResAudioCommand));
            }

            if (ProductCapabilities.PortableAudioCapabilities.SupportsAutomaticStandby)
            {
                // For a connected MozartProduct, a standby value above zero counts as on. A null
                // value turns into 0 through GetValueOrDefault, so the switch shows off. A
                // MozartProduct that is not connected gets no standby cell.
                if (_product is MozartProduct mozartProduct && mozartProduct.IsConnected)
                {
                   var standbySetting = await mozartProduct.Power.GetStandbySettingsAsync();
                   var addAutomaticStandBySetting = standbySetting.GetValueOrDefault() > 0;

                   category.Add(GetSwitchCell(_automaticStandby, addAutomaticStandBySetting));
                }
                else if (_product is IPortableProduct portableProduct && portableProduct.PowerStandBy != null)
                {
                    // For other portable products, the cell is added only when the read succeeds.
                    // A failed read leaves the cell out entirely instead of showing it as off.
                    var result = await portableProduct.PowerStandBy.AutomaticStandbyEnabled.ValueTask;
                    if (result.IsSuccess)
                    {
                        category.Add(GetSwitchCell(_automaticStandby, result.Value));
                    }
                }
            }

            if (ProductCapabilities.SoundCapabilities.HasAdaptiveAnc)
            {
                // && short-circuits, so a null AncTransparency gives an off switch without
                // awaiting. Otherwise the switch is on only when the current mode is adaptiveANC.
                category.Add(GetSwitchCell(_adaptiveANC, _product?.AncTransparency != null && (await _product.AncTransparency.AncMode == AncMode.adaptiveANC)));
            }

            // The cell is added straight away with value false, so building the group does not
            // wait for the device. When the read succeeds, UpdateWhenDone sets the real value; a
            // failed read leaves false.
            if (ProductCapabilities.PortableAudioCapabilities.SupportsProximitySensors(_product?.ProductInfo?.ProductSoftwareVersion()))
            {
                if (_product is IPortableProduct portableProduct && portableProduct.PlayAncTransparency != null)
                {
                    // Create the switch
                    var cell = GetSwitchCell(_proximitySensor, false);

                    // Start the async read
                    portableProduct.PlayAncTransparency
                        .ProximitySensorsEnabled
                        .UpdateWhenDone(sensorsEnabledResult =>
                        {
                            if (sensorsEnabledResult.IsSuccess)
                            {
                                cell.Value = sensorsEnabledResult.Value;
                            }
                        });

                    category.Add(cell);
                }
            }

            if (ProductCapabilities.PortableAudioCapabilities.SupportsWearDetection && _product is IBaldwinProduct)
            {
                // The level is read before the cell is built, so the cell's first text already
                // shows the product's current level.
                _wearDetectionResult = await _product.WearDetection.GetWearDetectionLevelAsync();
                _wearDetectionActionCell = new CommandActionCellViewModel(FeatureResources.GeneralWearDetection, _wearDetectCommand, ImageType.RightArrow)
                {
                    IsEnabled = false,
                    InfoValue = ConvertWearDetectToUI(_wearDetectionResult)
                };
                category.Add(_wearDetectionActionCell);
            }

            // Null when there are no product control configurations. Because the check below uses
            // == false, the wind noise cell needs configurations with no scroll tile. For example,
            // tiles with no scroll tile show the cell, a scroll tile hides it, and null
            // configurations also hide it.
            bool? hideScrollView = _product?.ProductControlConfigurations?.Tiles.Any(x => x.TileType == ProductControlTileTypes.ScrollTile);

            bool readSupported = ProductCapabilities.PortableAudioCapabilities.SupportsWindNoiseReduction(_product?.ProductInfo?.ProductSoftwareVersion());

            if (readSupported && hideScrollView == false)
            {
                var viewModeActionCellName = _windNoise;
                // A null ReduceWindNoise gives false without awaiting.
                var value = _product?.AncTransparency?.ReduceWindNoise != null && await _product.AncTransparency.ReduceWindNoise;
                category.Add(GetSwitchCell(viewModeActionCellName, value));
            }

          

            // Unlike standby, this cell is added whenever the capability is present. Its value
            // stays false unless a read succeeds.
            if (ProductCapabilities.PortableAudioCapabilities.SupportsWirelessCharging)
            {
                bool value = false;
                if (_product is MozartProduct mozartProduct && mozartProduct.IsConnected)
                {
                    var wirelessChargingEnabled = await mozartProduct.Power.GetWirelessChargingEnabledAsync();

                    // If the get fails, the switch is still shown as disabled
                    value = wirelessChargingEnabled ?? false;
                }
                else if (_product is IPortableProduct portableProduct && portableProduct.PowerStandBy != null)
                {
                    var result = await portableProduct.PowerStandBy.WirelessChargingEnabled.ValueTask;
                    if (result.IsSuccess)
                    {
                        value = result.Value;
                    }
                }
                category.Add(GetSwitchCell(_wirelessCharging, value));
            }

            // Stored so that OnVADataChanged searches the latest group.
            return _specificCategory = category;
        }

        #region Events

        /// <summary>
        /// Handles every switch built by GetSwitchCell. The title tells which setting changed, and
        /// cell.Value, not the value argument, is written to the product. Each branch returns after
        /// handling its title, so an unknown title or a sender that is not a switch does nothing.
        /// Because this is async void, the caller does not wait for the write to finish.
        /// </summary>
        internal async void SwitchCell_ValueChanged(object sender, bool value)
        {
            if (!(sender is SwitchActionCellViewModel cell))
            {
                return;
            }

            // Standby
            if (cell.Title == _automaticStandby)
            {
                // Cases are tried in order, so a MozartProduct is always handled by its power API,
                // even if it also implements IPortableProduct. A portable product without
                // PowerStandBy matches no case, so nothing is written.
                switch (_product)
                {
                    case MozartProduct mozartProduct:
                        await mozartProduct.Power.SetStandbySettingsAsync(cell.Value);
                        break;
                    case IPortableProduct portableProduct when portableProduct.PowerStandBy != null:
                        await portableProduct.PowerStandBy.SetAutomaticStandbyEnabledAsync(cell.Value);
                        break;
                }

                return;
            }

            // ANC
            if (cell.Title == _adaptiveANC)
            {
                if (_product is IPortableProduct)
                {
                    // Turning the switch off sets AncMode.off, not the mode that was active before
                    // adaptive was turned on.
                    await _product.AncTransparency.SetAncModeAsync(cell.Value ? AncMode.adaptiveANC : AncMode.off);
                }

                return;
            }

            // Wireless charging
            if (cell.Title == _wirelessCharging)
            {
                switch (_product)
                {
                    case MozartProduct mozartProduct:
                        await mozartProduct.Power.SetWirelessChargingEnabledAsync(cell.Value);
                        break;
                    case IPortableProduct portableProduct when portableProduct.PowerStandBy != null:
                        await portableProduct.PowerStandBy.SetWirelessChargingEnabledAsync(cell.Value);
                        break;
                }

                return;
            }

            // Only an IBaldwinProduct reacts to this title. The regular wind noise title below
            // works for any IPortableProduct.
            if (cell.Title == _windNoiseForDebug)
            {
                if (_product is IBaldwinProduct baldwinProduct)
                {
                    await baldwinProduct.AncTransparency.SetWindNoiseReductionAsync(cell.Value);
                }
                return;
            }

            if (cell.Title == _windNoise)
            {
                if (_product is IPortableProduct)
                {
                    await _product.AncTransparency.SetWindNoiseReductionAsync(cell.Value);
                }

                return;
            }

            if (cell.Title == _proximitySensor)
            {
                if (_product is IPortableProduct portableProduct)
                {
                    await portableProduct.PlayAncTransparency.SetProximitySensorsEnabledAsync(cell.Value);
                }

                return;
            }
        }

        #endregion

        #region VADataChanged

        /// <summary>
        /// Keeps the standby switch in step with the voice assistant data. Nothing changes when the
        /// latest specific group has no standby switch. A null data object reads as off.
        /// </summary>
        internal void OnVADataChanged(object sender, VoiceAssistantData e)
        {
            var automaticStandbyActionCell= _specificCategory.OfType<SwitchActionCellViewModel>().FirstOrDefault(x => x.Title == _automaticStandby);
            if (automaticStandbyActionCell != null)
            {
                automaticStandbyActionCell.Value = e?.AutomaticStandbyStatus == AutomaticStandbyStatus.On;
            }

        }

        #endregion

        #region Private methods

        private void AddSimulationProductConfigurationIfDemo(GroupObservableCollection<ActionCellBaseViewModel> category)
        {
        }

        /// <summary>
        /// For the Telvero Eleven, the case swap also needs the feature flag. Every other product
        /// needs the capability alone.
        /// </summary>
        private void AddCaseSwapIfSupported(GroupObservableCollection<ActionCellBaseViewModel> category)
        {
            // For example, a Telvero Eleven with the capability but the flag off gets no cell,
            // while any other product type with the capability gets one without any flag.
            if (_product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven))
            {
                if (!ProductCapabilities.PortableAudioCapabilities.CanSwapCase ||
                    !FeatureFlagManager.CaseAndEarbudSwapTelveroElevenEnabled(EvaluationContext.WithoutProductContext))
                {
                    return;
                }
            }

            if (ProductCapabilities.PortableAudioCapabilities.CanSwapCase)
            {
                category.Add(GetCommand(FeatureResources.ProductInfoReplaceCase, _navigateToSwapCaseCommand));
            }
        }

        private void AddEarbudSwapIfSupported(GroupObservableCollection<ActionCellBaseViewModel> category)
        {
            if (_product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven))
            {
                if (!ProductCapabilities.PortableAudioCapabilities.CanSwapEarbuds ||
                    !FeatureFlagManager.CaseAndEarbudSwapTelveroElevenEnabled(EvaluationContext.WithoutProductContext))
                {
                    return;
                }
            }

            // Only an explicit false stops the cell. If capabilities are null, the comparison is
            // false and the cell is still added.
            if (ProductCapabilities?.PortableAudioCapabilities.CanSwapEarbuds == false)
            {
                return;
            }

            var cell = GetCommand(FeatureResources.ProductInfoReplaceEarbud,
                new RelayCommand(NavigateToSwapEarbuds));
            category.Add(cell);
        }

        /// <summary>
        /// Pairs the action with CanDigDeeperInProductInformation as its CanExecute condition.
        /// </summary>
        private RelayCommand CreateProductInfoCommand(Action action)
        {
            return new RelayCommand(action, CanDigDeeperInProductInformation);
        }

        /// <summary>
        /// Returns false without asking the regional service when the product type cannot cast.
        /// Otherwise the result depends only on whether the service reports the provider as
        /// available.
        /// </summary>
        private async Task<bool> CheckCastAsync(ProductType productType)
        {
            if (!(productType?.Capabilities.SetupCapabilities.SupportsCast == true))
            {
                return false;
            }

            return await RegionalCapabilityService.IsGoogleAvailableAsync();
        }

        private void AddVoiceLanguageIfAny(GroupObservableCollection<ActionCellBaseViewModel> standardCategory)
        {
            // Whether voice language is supported depends on the software version, so the version
            // is read first. A null version is passed through as it is.
            var productSoftwareVersion = _product?.ProductInfo?.ProductSoftwareVersion();

            if (ProductCapabilities?.PortableAudioCapabilities.SupportsVoiceLanguage(productSoftwareVersion) != true)
            {
                return;
            }

            var chosenLanguage = string.Empty;
            // The value shows the native name for the product's language code. It stays empty for
            // products that are not portable, and becomes null when the code cannot be converted.
            if (_product is IPortableProduct productWithLanguage &&
                productWithLanguage.GetPortableProduct() is { } portableAudioProduct)
            {
                var language = portableAudioProduct.VoiceLanguageCode;
                chosenLanguage = _languageProvider.Value.ConvertAnyIsoLanguageCodeToLanguageInfo(language)?.NativeLanguage;
            }

            var command = GetCommand(FeatureResources.GeneralAudibleNotifications,
                _navigateToVoiceLanguageCommand, chosenLanguage);
            standardCategory.Add(command);
        }

        private void AddGestureCustomisationIfAny(GroupObservableCollection<ActionCellBaseViewModel> standardCategory)
        {
            // As with the other ...IfAny helpers, only an explicit false skips the cell, so null
            // capabilities still add it.
            if (ProductCapabilities?.PortableAudioCapabilities.SupportsGestureCustomisation == false)
            {
                return;
            }

            var cell = GetCommand(FeatureResources.GeneralGestureControls,
                new RelayCommand(() => _appServices.Navigation.NavigateToEarbudGesturesCustomisation(_product?.ProductInfo?.JabberId)));

            standardCategory.Add(cell);
        }

        private void AddEventPromptCustomisationIfAny(GroupObservableCollection<ActionCellBaseViewModel> category)
        {
            if (ProductCapabilities?.PortableAudioCapabilities.SupportsPlayPromptsConfiguration == false)
            {
                return;
            }

            var cell = GetCommand(FeatureResources.GeneralAudibleNotifications,
                new RelayCommand(() => _appServices.Navigation.NavigateToConfigureVoicePrompts(_product?.ProductInfo?.JabberId)));

            category.Add(cell);
        }

        /// <summary>
        /// Adds the touch controls cell for portable products whose software version allows locking
        /// gestures. The value is the product's lock state as friendly text, read before the cell
        /// is added.
        /// </summary>
        private async Task AddTouchControlsAsync(GroupObservableCollection<ActionCellBaseViewModel> standardCategory)
        {
            var productSoftwareVersion = _product?.ProductInfo?.ProductSoftwareVersion();
            if (ProductCapabilities?.PortableAudioCapabilities.CanLockGestures(productSoftwareVersion) == true &&
                _product is IPortableProduct portableProduct)
            {
                _touchControlsItem = GetCommand(FeatureResources.GeneralGestureControls, _navigateToTouchControlsCommand);
                _touchControlsItem.InfoValue = await portableProduct.GesturesLock.GetAmountOfLocksStatesAsFriendlyTextAsync();
                standardCategory.Add(_touchControlsItem);
            }
        }

        private async Task AddBluetoothManagementForPeripheralsAsync(GroupObservableCollection<ActionCellBaseViewModel> standardCategory)
        {
            if (_product is IPortableProduct portableProduct &&
                portableProduct.Peripherals is { IsSupported: true })
            {
                // This cell is stored in _touchControlsItem, so when both helpers add a cell, the
                // field ends up referring to this one.
                _touchControlsItem = GetCommand(FeatureResources.GeneralBluetoothManagement, _navigateToBluetoothManagementForPeripheralsCommand);
                standardCategory.Add(_touchControlsItem);
            }
        }

        /// <summary>
        /// CanExecute condition for the gated commands. Portable products must be connected, while
        /// other products only need to be reachable. A null product gives false in both cases.
        /// </summary>
        private bool CanDigDeeperInProductInformation()
        {
            // if status in detail is not finished, it should be disabled 
            if (IsPortableAudioProduct)
            {
                return _product?.IsConnected == true;
            }

            return _product?.IsReachable == true;
        }

        /// <summary>
        /// DeviceInfoManager is null when there is no product, and then a new DeviceInfoClass is
        /// used instead. Two product types can be renamed whatever the device info says. If
        /// GetDeviceInfoAsync returns null, _canEditProductName keeps its previous value.
        /// </summary>
        private async Task CheckProductCanBeRenamedAsync()
        {
            DeviceInfoClass deviceInfo;
            if (DeviceInfoManager != null)
            {
                deviceInfo = await DeviceInfoManager.GetDeviceInfoAsync();
            }
            else
            {
                deviceInfo = new DeviceInfoClass();
            }

            if (deviceInfo != null)
            {
                _canEditProductName = deviceInfo.FriendlyNameIsEditable ||
                                      _product?.ProductType == ProductTypeFactory.AllProducts.ZaldeLio50 ||
                                      _product?.ProductType == ProductTypeFactory.AllProducts.ZaldeLio90;
            }
        }

        /// <summary>
        /// Returns the Enabled or Disabled text for the cast cell depending on whether the cast
        /// terms have been accepted. It returns an empty string when casting is not possible or the
        /// product has no cast source. The fetched setup info is cached in _chromecastSetupInfo.
        /// </summary>
        private async Task<string> LoadProductSourceInfoAsync(IProduct product, bool productCanCast)
        {
            if (product?.Sources?.ChromeCast == null || !productCanCast)
            {
                return string.Empty;
            }

            _chromecastSetupInfo = await product.Sources.ChromeCast.GetChromeCastSetupInfoAsync();

            return _chromecastSetupInfo?.HasAcceptedTermsAndConditions == true ? FeatureResources.GeneralEnabled : FeatureResources.GeneralDisabled;
        }

        /// <summary>
        /// Like LoadProductSourceInfoAsync, it refreshes _chromecastSetupInfo, but it returns a
        /// bool and does not check whether casting is possible.
        /// </summary>
        private async Task<bool> CheckIfCastIsEnabledAsync(IProduct product)
        {
            var chromeCastManager = product?.Sources?.ChromeCast;
            if (chromeCastManager != null)
            {
                _chromecastSetupInfo = await chromeCastManager.GetChromeCastSetupInfoAsync();

                return _chromecastSetupInfo?.HasAcceptedTermsAndConditions == true;
            }

            return false;
        }


        #endregion Private methods

        #region Navigation

        /// <summary>
        /// Uses the flag set by CheckProductCanBeRenamedAsync. While that check has not finished,
        /// or when it said no, the user gets an error notification instead of the rename page.
        /// </summary>
        private void NavigateToProductSettings()
        {
            if (_canEditProductName)
            {
                _appServices.Navigation.NavigateToProductRenaming(_product?.ProductInfo);
            }
            else
            {
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.RenameDisabledByApple, NotificationType.Error));
            }
        }

        /// <summary>
        /// A paired remote opens the remote controls page. Otherwise the remote setup flow starts
        /// in the background. A null RemoteSetup counts as not paired.
        /// </summary>
        private async void NavigateToRemoteControlsAsync()
        {
            var isRemoteControlPaired = _product?.RemoteSetup != null && await _product.RemoteSetup.IsRemoteControlPairedAsync(false);
            if (isRemoteControlPaired)
            {
                _appServices.Navigation.NavigateToRemoteControls(_product?.ProductInfo?.JabberId);
            }
            else
            {
                BackgroundTask.RunNonBlocking(ProductSetupInitializer.InitializeRemoteControlSetupFromSettingsAsync(_product), true);
            }
        }

        private void NavigateToThirdPartyDevices()
        {
            _appServices.Navigation.NavigateToThirdPartyDevices(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToBluetoothPairings()
        {
            _appServices.Navigation.NavigateToBluetoothPairings(_product?.ProductInfo?.JabberId);
        }

        /// <summary>
        /// Casting that is already enabled, and any Mozart-capable product, go to a cast page.
        /// Otherwise the cast setup flow starts.
        /// </summary>
        private async void NavigateToProductInfoCast()
        {
            if (await CheckIfCastIsEnabledAsync(_product) || ProductCapabilities?.TypeCapabilities.SupportsMozart == true)
            {
                // The version comes from the info cached just above. If that info is null, the
                // comparison is false, and the code falls through to the older cast page, which is
                // shown only when the product type supports casting.
                if (_chromecastSetupInfo?.Convert(_logger) >= Strings.Constants.MozartConstants.Chromecast2Version)
                {
                    _appServices.Navigation.NavigateToGoogleChromecast2(_product?.ProductInfo?.JabberId);
                }
                else if (ProductCapabilities?.SetupCapabilities.SupportsCast == true)
                {
                    _appServices.Navigation.NavigateToProductInfoCast(_product?.ProductInfo);
                }
            }
            else
            {
                await ProductSetupInitializer.InitializeCastSetupAsync(_product);
            }
        }

        private void NavigateToSpotifyConnectInstructions()
        {
            _appServices.Navigation.NavigateToProductSupportSpotifyView(_product?.ProductInfo);
        }

        /// <summary>
        /// Products that update in the background open the update view with the current state of
        /// their background update. Every other product opens the update check page.
        /// </summary>
        private void NavigateToProductInfoSoftware()
        {
            if(_product?.ProductInfo.SupportsBackgroundUpdates() == true && _product is OneApp.Syrotec.Interfaces.ISyrotecProduct syrotecProduct)
            {
                _appServices.Navigation.NavigateToSoftwareUpdateView(_product?.ProductInfo?.JabberId, syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);
            }
            else
            {
                _appServices.Navigation.NavigateToCheckSoftwareUpdate(_product?.ProductInfo?.JabberId);
            }
            

        }

        /// <summary>
        /// The checks run in order: portable products first, then Mozart-capable products, and
        /// everything else last.
        /// </summary>
        private void NavigateToProductInfoAbout()
        {
            if (_product?.ProductType?.IsPortableProduct == true)
            {
                _appServices.Navigation.NavigateToPortableProductAboutView(_product?.ProductInfo?.JabberId);
            }
            else if (_product?.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true)
            {
                _appServices.Navigation.NavigateToMozartProductAboutView(_product?.ProductInfo?.JabberId);
            }
            else
            {
                _appServices.Navigation.NavigateToCaProductAboutView(_product?.ProductInfo?.JabberId);
            }
        }

        private void NavigateToConfigure()
        {
            NavigateToProductsWeb(ProductCapabilities.BnrCapabilities.WebSettingsEndpointSuffix);
        }

        /// <summary>
        /// Shows a loading state while it waits for the region settings started by
        /// StartRegionalSettingTask, then opens the web settings page. If that request failed, the
        /// await throws, the error is logged and no navigation happens. The finally block stops the
        /// loading state in every case.
        /// </summary>
        private async void NavigateToProductsWeb(string webEndpointSuffix)
        {
            _loadingManager.SetLoadingState(PageLoadingState.Load(), LoadingTexts.PleaseHoldOn);

            try
            {
                ProductRegionSettings regionDetails = null;
                if (_regionSettingsTask != null)
                {
                    regionDetails = await _regionSettingsTask;
                }

                _appServices.Navigation.NavigateToProductWeb(_product?.ProductInfo, regionDetails, webEndpointSuffix);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Error encountered while attempting to navigate to the native web view");
            }
            finally
            {
                _loadingManager.SetLoadingState(PageLoadingState.Stop(), LoadingTexts.PleaseHoldOn);
            }
        }

        private void NavigateToShapeInfo()
        {
            _appServices.Navigation.NavigateToShapeInfo(_product?.ProductInfo);
        }

        private void NavigateToShapeInitialize()
        {
            // The returned task is not awaited, so this method returns before the shape setup
            // begins.
            ProductSetupInitializer.InitializeShapeSelectDesignAsync(_product);
        }

        private async void NavigateToColorPicker()
        {
            await ProductSetupInitializer.InitializeColorPickerAsync(_product);
        }

        private void NavigateToTroubleshoot()
        {
            _appServices.Navigation.NavigateToTroubleshoot(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToBatteryHealth()
        {
            _appServices.Navigation.NavigateToBatteryHealth(_product?.ProductInfo?.JabberId);
        }

        private void BrowseToExternalSupportPage()
        {
            // Opens the external support page in the system browser. The returned task is not
            // awaited.
            Browser.Default.OpenAsync("https://calranex.com/go/headsetsupport");
        }

        private void NavigateToSoundSensitivity()
        {
            _appServices.Navigation.NavigateToSpeakerSensititivyView(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToIntegrations()
        {
            _appServices.Navigation.NavigateToDisplayIntegrations(_product?.ProductInfo?.JabberId);
        }

        private async void NavigateToLanguageSelection()
        {
            await ProductSetupInitializer.InitializeChooseLanguageAsync(_product);
        }

        private async void NavigateToAttachProducts()
        {
            await ProductSetupInitializer.InitializeSetupRemoteProductAsync(_product);
        }

        private void NavigateToMozartEnvironment()
        {
            _appServices.Navigation.NavigateToProductEnvironment(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToMozartBetaSoftwareOptIn()
        {
            _appServices.Navigation.NavigateToProductBetaSoftwareOptIn(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToSwapCase()
        {
            _appServices.Navigation.NavigateToSwapCase(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToSwapEarbuds()
        {
            _appServices.Navigation.NavigateToSwapEarbuds_LandingPage(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToWisaPowerlink()
        {
            ProductSetupInitializer.InitializeWisaPowerLinkSpeakerIdentificationFromSettingsAsync(_product,
                SetupStartType.FromSettings);
        }

        private void NavigateToCaseUpdate()
        {
            _appServices.Navigation.NavigateToCaseUpdate(_product?.ProductInfo?.JabberId);
        }

        /// <summary>
        /// The stand is checked first. A calibrated stand opens the calibration menu, and an
        /// uncalibrated one starts the calibration setup flow.
        /// </summary>
        private async void NavigateToStandCalibration()
        {
            var hasBeenCalibrated = await ModularSetupHelper.IsStandCalibratedAsync(_product);
            if (hasBeenCalibrated)
            {
                _appServices.Navigation.NavigateToStandCalibrationMenu(_product?.ProductInfo?.JabberId);
            }
            else
            {
                await ProductSetupInitializer.InitializeStandCalibrationSetupFromSettingsAsync(_product);
            }
        }

        private void NavigateToVoiceLanguage()
        {
            _appServices.Navigation.NavigateToVoiceLanguageSelection(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToTouchControls()
        {
            _appServices.Navigation.NavigateToGestureLocking(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToPatchUpdate()
        {

        }

        private void NavigateToBluetoothManagementForPeripheral()
        {
            _appServices.Navigation.NavigateToBluetoothManagementForPeripherals(_product?.ProductInfo?.JabberId);
        }

        #endregion Navigation

        #region Commandgenerators

        /// <summary>
        /// Builds a command cell, with a right arrow icon unless another image is given. Every cell
        /// starts disabled, and the page or EnableAlwaysEnabledSettings turns it on later.
        /// </summary>
        private CommandActionCellViewModel GetCommand(string title, ICommand command, string value = null,
            ImageType? imageType = null)
        {
            return new CommandActionCellViewModel(title, command, imageType ?? ImageType.RightArrow, value: value)
            {
                IsEnabled = false
            };
        }

        /// <summary>
        /// Every switch is wired to SwitchCell_ValueChanged here, which is how a toggle reaches the
        /// product.
        /// </summary>
        private SwitchActionCellViewModel GetSwitchCell(string title, bool value)
        {
            var swtch = new SwitchActionCellViewModel(title, value) { IsEnabled = false };
            swtch.ValueChanged += SwitchCell_ValueChanged;

            return swtch;
        }

        #endregion Commandgenerators

        #region Navigation


        /// <summary>
        /// Opens the contact form only for the three headset types, with the category preset and
        /// the product preselected. For any other product, this does nothing.
        /// </summary>
        private void NavigateToSupport()
        {
            if (_appServices != null)
            {
                if (_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.Calranex980) == true
                    || _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950) == true
                    || _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS) == true)
                {

                    var userFeedback = new UserFeedback();
                    userFeedback.Category = "Calranex Headset";
                    userFeedback.SelectedProduct = _product?.ProductInfo;
                    var userFeedbackForSupport = userFeedback;
                    _appServices.Navigation.NavigateToContactUs(userFeedbackForSupport);
                }
            }

        }

        private void NavigateToBluetoothPairingGuide()
        {
            _appServices.Navigation.NavigateToProductSupportBluetoothPairing(_product?.ProductInfo, ProductGuideType.BluetoothPairing);
        }

        private void NavigateToProductGuide()
        {
            _appServices.Navigation.NavigateToProductGuide(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToSpatialAudio()
        {
        }

        private void NavigateToHiResAudio()
        {
            _appServices.Navigation.NavigateToHiResAudio(_product?.ProductInfo);
        }

        private void NavigateToAdvancedHiResAudio()
        {
            _appServices.Navigation.NavigateToAdvancedHiResAudio(_product?.ProductInfo);
        }

        private void NavigateToVoicePrompts()
        {
            _appServices.Navigation.NavigateToNotImplementedYet();
        }

        private void NavigateToDeviceManagement()
        {
            _appServices.Navigation.NavigateToNotImplementedYet();
        }

        private void NavigateToSpatialCalls()
        {
            _appServices.Navigation.NavigateToSpatialCalls(_product?.ProductInfo?.JabberId);
        }

        private void NavigateToLightSettings()
        {
            _appServices.Navigation.NavigateToLightSettings(_product?.ProductInfo?.JabberId);
        }

        private async void NavigateToTVIntegration()
        {
            await ProductSetupInitializer.InitializeTvScreenSetupFromSettingsAsync(_product);
        }

        private void NavigateToCallSettings()
        {
            _appServices.Navigation.NavigateToCallSettings();
        }

        private void NagivateToDeveloperOptions()
        {
            _appServices.Navigation.Developer.NagivateToDeveloperProductSettings();
        }

        /// <summary>
        /// Fills the radio group on first use only, so the three options are created once and
        /// reused each time the sheet opens. The preselected option matches _wearDetectionResult.
        /// This command is used only by the wear detection cell, which exists only when the
        /// constructor created the group.
        /// </summary>
        private async void OpenWearDetectSheet()
        {
            var tmp = new List<RadioActionCellViewModel>();
            if (_wearDetectRadioGroupViewModel?.Count == 0)
            {

                tmp.Add(new RadioActionCellViewModel("1", FeatureResources.GeneralOff, false, WearDetectionLevel.Off));
                tmp.Add(new RadioActionCellViewModel("2", FeatureResources.GeneralNormal + " " + FeatureResources.GeneralRecommendedParanthesis, false, WearDetectionLevel.Normal));
                tmp.Add(new RadioActionCellViewModel("3", FeatureResources.GeneralSensitive, false, WearDetectionLevel.Sensitive));
                // For example, with _wearDetectionResult equal to Normal, only the second option
                // starts selected.
                tmp.ForEach(x => x.Value = x.ItemData != null && x.ItemData.Equals(_wearDetectionResult));

                _wearDetectRadioGroupViewModel?.AddItemRange(tmp);
            }

            var model = new RadioListSheetModel(FeatureResources.GeneralWearDetection, FeatureResources.WearDetectionDescriptionHX,
                _wearDetectRadioGroupViewModel, null);
            await _sheetManager.DisplayRadioListSheetAsync(model);
        }

        /// <summary>
        /// Writes the chosen level to the product. Having no selection, or no wear detection cell
        /// yet, shows an error notification. A selection whose data is not a WearDetectionLevel, or
        /// a product without wear detection, returns without any message.
        /// </summary>
        private async void OnWearDetectSelectionHasChanged(object o, string s)
        {
            var radioButtonSelected = _wearDetectRadioGroupViewModel?.GetSelected();

            if (radioButtonSelected == null || _wearDetectionActionCell == null)
            {
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
                return;
            }

            if (radioButtonSelected.ItemData is not WearDetectionLevel wearLevel) return;

            if (_product?.WearDetection == null) return;

            var succeded = await _product.WearDetection.SetWearDetectionLevelAsync(wearLevel);
            // The cached level and the cell text change only after the product confirms the write.
            // A failed write leaves both as they were and shows an error notification.
            if (succeded)
            {
                _wearDetectionResult = wearLevel;
                _wearDetectionActionCell.InfoValue = ConvertWearDetectToUI(_wearDetectionResult);
            }
            else
            {
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
            }
        }

        /// <summary>
        /// Maps a level to the text shown on the cell. Any value other than the three named levels
        /// is shown as Off.
        /// </summary>
        private string ConvertWearDetectToUI(WearDetectionLevel wearDetectLevel)
        {
            return wearDetectLevel switch
            {
                WearDetectionLevel.Sensitive => FeatureResources.GeneralSensitive,
                WearDetectionLevel.Normal => FeatureResources.GeneralNormal,
                WearDetectionLevel.Off => FeatureResources.GeneralOff,
                _ => FeatureResources.GeneralOff
            };
        }

        #endregion
    }
}
