/*
 * Shows and starts a firmware update for a charging case tied to an earbud product.
 * OnViewInitializedAsync resolves the product from the navigation parameters and takes the case
 * from the case manager. InitializeCaseAsync reconnects to or searches for the case and reads its
 * battery level, then CheckForDeviceSoftwareUpdateAsync reads the case firmware version and asks
 * the product's update service for newer accessory software. It fills the version label and
 * release notes, and through the SoftwareUpdateAvailable setter it shows or removes the Install
 * button. StartUpdate gates on the stored battery level or FOTA mode before handing off to the
 * setup initializer. The refresh navigation item reruns the check, with LoadingVM.IsLoading acting
 * as the re-entry guard.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using Markdig;
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Models;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Cloud;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Play;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Helpers;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate
{
    public class CaseSoftwareViewModel : ImageContentArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CaseSoftwareViewModel));

        /// <summary>
        /// Navigation parameter keys. Both are read with the dictionary indexer in
        /// OnViewInitializedAsync, so each must be present. The second must hold a JSON boolean
        /// such as "true".
        /// </summary>
        public const string JabberIdKey = nameof(JabberIdKey);
        public const string AllowsCaseUpdateWithSingleEarbudKey = nameof(AllowsCaseUpdateWithSingleEarbudKey);

        private readonly Lazy<IBleDiscoveryManager> _discoveryManager;
        private readonly IProductList _productList;
        private readonly INavigationService _navigationService;
        private readonly IProductSetupInitializer _setupInitializer;
        /// <summary>
        /// These dependencies are wrapped in Lazy and resolved only on first access through the
        /// private properties below.
        /// </summary>
        private readonly Lazy<INotificationManager> _notifcationManager;
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<ISessionManager> _sessionManager;
        private readonly Lazy<ICaseManager> _caseManager;
        private readonly IAppServices _appServices;

        private IProduct _product;
        private IRalvinexCaseBleProduct _caseProduct;
        private bool _allowsCaseUpdateWithSingleEarbud;
        private bool _softwareUpdateAvailable;
        private string _releaseNotes = string.Empty;
        private string _version = string.Empty;
        private Version _caseVersion;
        private AccessoriesSoftwareUpdateInfo _newVersion;
        /// <summary>
        /// -1 means the battery level has not been read. StartUpdate treats any negative value as
        /// no reachable product.
        /// </summary>
        private int _batteryLevel = -1;

        public CaseSoftwareViewModel(
            Lazy<IBleDiscoveryManager> discoveryManager,
            IProductList productList,
            INavigationService navigationService,
            IProductSetupInitializer setupInitializer,
            Lazy<INotificationManager> notificationManager,
            Lazy<IRepository> repository,
            Lazy<ISessionManager> sessionManager,
            Lazy<ICaseManager> caseManager,
            IAppServices appServices)
        {
            _discoveryManager = discoveryManager;
            _productList = productList;
            _navigationService = navigationService;
            _setupInitializer = setupInitializer;
            _notifcationManager = notificationManager;
            _repository = repository;
            _sessionManager = sessionManager;
            _caseManager = caseManager;
            _appServices = appServices;

            VersionLabelVM = new VersionLabelViewModel();
            ReleaseNotesVM = new LabelViewModel(true);
            ProductNameVM = new LabelViewModel(true);
            UpToDateVM = new LabelViewModel(true)
            {
                Text = FeatureResources.SoftwareUpToDate,
                IsVisible = false
            };

            LoadingVM = new LoadingSpinnerWithDescriptionViewModel
            {
                IsLoading = false,
                IsVisible = false,
                Description = FeatureResources.GeneralCheckingForUpdates
            };

            RightNavigationItems = new List<NavigationItem>
            {
                new(FontImageEnum.Refresh, new GuardedRelayCommand((async () => await CheckForDeviceSoftwareUpdateAsync())))
            };

            PageTitle = FeatureResources.PageTitleCaseUpdate;

            FooterViewModel.UseContainer = true;
        }

        public VersionLabelViewModel VersionLabelVM { get; }

        public LabelViewModel ReleaseNotesVM { get; }

        public LabelViewModel ProductNameVM { get; }

        public LabelViewModel UpToDateVM { get; }

        public LoadingSpinnerWithDescriptionViewModel LoadingVM { get; }

        public bool SoftwareUpdateAvailable
        {
            get => _softwareUpdateAvailable;
            // The footer and label side effects run on every assignment, even when the value is
            // unchanged. Setting true adds the Install Now button, and setting false removes it.
            private set
            {
                Set(ref _softwareUpdateAvailable, value);

                if (SoftwareUpdateAvailable)
                {
                    FooterViewModel.UsePrimaryButton(FeatureResources.SoftwareInstallNow, new RelayCommand(StartUpdate));
                }
                else
                {
                    FooterViewModel.RemovePrimaryButton();
                }

                VersionLabelVM.HasUpdate = value;
            }
        }

        private INotificationManager NotificationManager => _notifcationManager.Value;

        private IRepository Repository => _repository.Value;

        private ISessionManager SessionManager => _sessionManager.Value;

        private ICaseManager CaseManager => _caseManager.Value;

        public async Task CheckForDeviceSoftwareUpdateAsync()
        {
            // Prevents overlapping checks from the refresh button. IsLoading stays true from the
            // start of the check until the loading flags are cleared after the version lookup.
            if (LoadingVM.IsLoading)
            {
                return;
            }

            // Clears the previous result so stale notes, version text or the Install button are
            // not shown while checking.
            ReleaseNotesVM.Text = string.Empty;
            VersionLabelVM.VersionAsText = string.Empty;
            UpToDateVM.IsVisible = false;
            SoftwareUpdateAvailable = false;
            LoadingVM.IsLoading = true;
            LoadingVM.IsVisible = true;

            // FindCaseAsync only searches when _caseProduct is null, so a known but disconnected
            // case goes on to the firmware read as it is.
            if (_caseProduct?.IsBleConnected != true)
            {
                await FindCaseAsync();
            }

            var checkCompleted = false;

            if (_product is not null)
            {
                // Only a PlayCaseBleProduct is checked. Any other case type leaves checkCompleted
                // false, so neither the up-to-date label nor a version is shown.
                if (_caseProduct is PlayCaseBleProduct caseProduct)
                {
                    try
                    {
                        await caseProduct.ReadCaseFirmwareVersionAsync();
                        // A case whose friendly name contains the FOTA-mode marker is queried with
                        // the fixed CaseVersionForCasesStuckInFotaMode instead of its reported
                        // version, so an update is offered to recover it.
                        if (_caseProduct.FriendlyName?.Contains(BleCommonConstants.FotaMode) == true)
                        {
                            _logger.Warn("case stuck in FOTA mode - something went wrong previously");
                            _newVersion =
                                await _product.SoftwareUpdate
                                    .GetAccessoriesSoftwareUpdateInfoAsync(BleCommonConstants
                                        .CaseVersionForCasesStuckInFotaMode);
                        }
                        else
                        {
                            // Prefers the version just read from the case and falls back to the
                            // case version stored in the product info when the case reports none.
                            _newVersion =
                            await _product.SoftwareUpdate
                                .GetAccessoriesSoftwareUpdateInfoAsync(
                                   _caseProduct.SoftwareVersion
                                    ?? _product.ProductInfo.CaseSoftwareVersion);

                        }
                       
                        // A non-null result means newer software exists. Null means the case is
                        // current.
                        if (_newVersion is not null)
                        {
                            SoftwareUpdateAvailable = true;
                            ProductNameVM.Text = FeatureResources.SoftwareUpdate;
                            // Internal and debug builds pass 4 to VersionHelper when formatting
                            // the version, and other builds pass 3.
                            VersionLabelVM.VersionAsText = string.Format(FeatureResources.SoftwareVersionReleaseNotesVersion,
                                StaticBuildTypeManager.IsInternalOrDebug
                                    ? VersionHelper.ConvertVersionToString(_newVersion.Version, 4)
                                    : VersionHelper.ConvertVersionToString(_newVersion.Version, 3));

                            // Release notes are looked up by accessory type ID and the full
                            // version string. GetCaseGuid returns Guid.Empty when there is no
                            // product.
                            var releaseNote = await Repository.GetReleaseNotesForSpecificSoftwareReleaseAsync(GetCaseGuid(), _newVersion.Version.ToString());

                            var releaseNoteForCaseUpdate = releaseNote?.ReleaseNotes;

                            // Non-empty notes are converted from Markdown to HTML with Markdig.
                            // Null or empty notes are copied unchanged.
                            if (!string.IsNullOrEmpty(releaseNoteForCaseUpdate))
                            {
                                ReleaseNotesVM.Text = Markdown.ToHtml(releaseNoteForCaseUpdate);
                            }
                            else
                            {
                                ReleaseNotesVM.Text = releaseNoteForCaseUpdate;
                            }
                        }
                        else
                        {
                            SoftwareUpdateAvailable = false;

                            if (_caseVersion is not null)
                            {
                                VersionLabelVM.VersionAsText = string.Format(FeatureResources.SoftwareVersionReleaseNotesVersion,
                                    StaticBuildTypeManager.IsInternalOrDebug
                                        ? VersionHelper.ConvertVersionToString(_caseVersion, 4)
                                        : VersionHelper.ConvertVersionToString(_caseVersion, 3));
                            }
                        }

                        // Set only after every step above succeeds. An exception leaves it false,
                        // which keeps the up-to-date label hidden.
                        checkCompleted = true;
                    }
                    catch (Exception exception)
                    {
                        // Exceptions are logged and swallowed. Execution continues below, so the
                        // spinner is still cleared and the session still updated.
                        _logger.Error("something went wrong " + exception.Message);
                        _logger.Error($"is product null {_product == null}; case version is null? {_caseProduct.SoftwareVersion == null}; productInfoCaseVersion is null? {_product?.ProductInfo.CaseSoftwareVersion == null}");
                    }
                }
            }

            LoadingVM.IsLoading = false;
            LoadingVM.IsVisible = false;

            // For example, a completed check with no update and both products present shows "up to
            // date". A failed read or a missing case hides the label.
            UpToDateVM.IsVisible = checkCompleted && !SoftwareUpdateAvailable && _caseProduct is not null && _product is not null;

            // Runs at the end of every check, including when _product is null or the check failed.
            await SessionManager.UpdateSession.DoesThisProductHaveAnUpdateAsync(_product, true);
        }

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            _product = _productList.ResolveByJabberId(parameters[JabberIdKey]);
            // The parameter is parsed as JSON, so "true" yields true. A value that is not a JSON
            // boolean makes the deserializer throw.
            _allowsCaseUpdateWithSingleEarbud = JsonSerializer.Deserialize<bool>(parameters[AllowsCaseUpdateWithSingleEarbudKey]);
            _caseProduct = CaseManager.CaseProduct;
            ProductInfo = _product?.ProductInfo;
            ProductImageType = ProductImageType.TelveroCase;

            // The update check runs only if initialization ended with both the earbud product and
            // the case product known.
            if (await InitializeCaseAsync())
            {
                await CheckForDeviceSoftwareUpdateAsync();
            }
        }

        private Guid GetCaseGuid()
        {
            if (_product is null)
            {
                return Guid.Empty;
            }

            return AccessoryTypeConstants.GetAccessoryTypeId(_product.ProductType);
        }

        private async Task GetBatteryLevelAsync()
        {
            // Stored for StartUpdate, which checks it against the minimum level before starting
            // the firmware update.
            _batteryLevel = await _caseManager.Value.ReadBatteryLevelAsync();
        }

        /// <summary>
        /// Returns true only when both _caseProduct and _product are non-null after reconnecting or
        /// searching.
        /// </summary>
        private async Task<bool> InitializeCaseAsync()
        {
            LoadingVM.IsLoading = true;
            LoadingVM.IsVisible = true;

            // Case may have been discovered from Settings > Accessories page
            if (_caseProduct is not null
                && _product is not null)
            {

                // Case could have been paired when connecting earbuds, but disconnected at this point.
                if (!_caseProduct.IsBleConnected)
                {
                    _logger.Info("case is not connected. reconnecting");
                    // A case obtained earlier may have dropped its connection.
                    // StartFindingCaseAsync is used here to reconnect before the battery is read.
                    await CaseManager.StartFindingCaseAsync(_product);
                }

                await GetBatteryLevelAsync();
            }
            else
            {
                // With no case or no product, the user is shown an error dialog before a single
                // search is attempted.
                ProductNameVM.Text = FeatureResources.SoftwareUpdateCannotReachCase;

                // Alert user that an error has occured.
                await _appServices.Dialog.ShowMessageAsync(
                    FeatureResources.GeneralCouldNotFindChargingCaseDotOpenLidOnCaseAndSearchAgain,
                    FeatureResources.SoftwareUpdateCannotReachCase);

                // FindCaseAsync does nothing if _product is null, so in that case the method
                // returns false.
                await FindCaseAsync();
            }

            LoadingVM.IsLoading = false;
            LoadingVM.IsVisible = false;

            return _caseProduct is not null && _product is not null;
        }

        private async void StartUpdate()
        {
            using (PageLoader.CreateLoadingScope())
            {
                // A negative level means the battery was never read, typically because the case
                // was not found.
                if (_batteryLevel < 0)
                {
                    NotificationManager.ShowNotification(
                        new NotificationMessage(FeatureResources.SoftwareUpdateRequirementNoProduct, NotificationType.Error));

                    return;
                }

                // Proceeds at 10 percent or more, or when the case's friendly or BLE name shows
                // FOTA mode. For example, 9 percent with a normal name shows the low-battery
                // notice, while 9 percent in FOTA mode still starts the update.
                if (_batteryLevel >= 10 || 
                    _caseProduct?.FriendlyName?.Contains(BleCommonConstants.FotaMode) == true 
                    || _caseProduct?.BLEName?.Contains(BleCommonConstants.FotaMode) == true)
                {
                    try
                    {
                        // Hands the product, the update info found by the last check, the case and
                        // the single-earbud flag to the setup initializer. Failures are only
                        // logged.
                        await _setupInitializer.InitializeCaseFirmwareUpdateAsync(_product, _newVersion, _caseProduct, _allowsCaseUpdateWithSingleEarbud);
                    }
                    catch (Exception exception)
                    {
                        _logger.Error("case firmware update could not start " + exception.Message);
                    }
                }
                else
                {
                    NotificationManager.ShowNotification(
                    new NotificationMessage(FeatureResources.SoftwareUpdateRequirementBatteryLevelTooLowWithPercentageParameter.SafeFormat(10), NotificationType.Error));
                }
            }
        }

        /// <summary>
        /// Searches only when no case is known yet and a product exists. Afterwards it takes
        /// whatever the case manager holds, which may still be null, and reads the battery level
        /// either way.
        /// </summary>
        private async Task FindCaseAsync()
        {
            if (_caseProduct is null
                && _product is not null)
            {
                // Begin searching for case.
                await CaseManager.StartFindingCaseAsync(_product);

                // Capture discovered case
                _caseProduct = CaseManager.CaseProduct;

                await GetBatteryLevelAsync();
            }
        }
    }
}
