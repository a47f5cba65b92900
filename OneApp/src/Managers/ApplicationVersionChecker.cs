/*
 * Checks the cloud repository for a newer mobile app version and may prompt the user to update, at
 * most once per successful check on this instance. StartCheckForApplicationVersionAsync skips
 * builds where IsAppCenterOrLive is false and calls after a completed check. It can wait first,
 * then queries the repository and loads the stored prompt history from preferences. The nested
 * AppVersionCheckInformation decides from the release date, the mandatory flag and the last
 * version shown whether to prompt. After a prompt the history is updated and saved, so the same
 * version is not offered again; any exception is logged and swallowed.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.Managers
{
    public class ApplicationVersionChecker
    {
        /// <summary>
        /// Preference key under which the serialized prompt history is stored.
        /// </summary>
        internal const string VersionCheckInfoKey = "ApplicationVersionCheckInfo";
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ApplicationVersionChecker));
        private readonly CoreDeviceInformation _deviceInformation;
        private readonly Lazy<IDeviceInfoProvider> _deviceInfoProvider;
        private readonly Lazy<Cloud.IRepository> _repository;
        private readonly Lazy<IDialogService> _dialogService;
        private readonly Lazy<IStorageService> _storageService;
        private readonly Lazy<IExternalAppService> _externalAppService;
        private readonly Lazy<IBuildTypeManager> _buildTypeManager;

        public ApplicationVersionChecker(
            CoreDeviceInformation deviceInformation,
            Lazy<IDeviceInfoProvider> deviceInfoProvider,
            Lazy<Cloud.IRepository> repository,
            Lazy<IDialogService> dialogService,
            Lazy<IStorageService> storageService,
            Lazy<IExternalAppService> externalAppService,
            Lazy<IBuildTypeManager> buildTypeManager)
        {
            _deviceInformation = deviceInformation;
            _deviceInfoProvider = deviceInfoProvider;
            _repository = repository;
            _dialogService = dialogService;
            _storageService = storageService;
            _externalAppService = externalAppService;
            _buildTypeManager = buildTypeManager;
        }

        /// <summary>
        /// Set only after a non-null repository result; a null result or an exception leaves it
        /// false, so a later call checks again.
        /// </summary>
        public bool HasChecked
        {
            get;
            private set;
        }

        public async Task StartCheckForApplicationVersionAsync(TimeSpan? initialDelayBeforeCheck = null)
        {
            try
            {
                // Such builds return before any delay or network call.
                if (_buildTypeManager.Value.IsAppCenterOrLive == false)
                {
                    return;
                }

                if (HasChecked)
                {
                    return;
                }

                // We should not expose this check through our feature manager, as we "should" always check (periodically)
                // even if users shut off analytics that should not impact whether or not they are prompted to upgrade
                // the mobile app.

                if (initialDelayBeforeCheck.HasValue)
                {
                    // HasChecked is still false during this wait, so a second call made meanwhile
                    // also proceeds.
                    await Task.Delay(initialDelayBeforeCheck.Value);
                }

                IDeviceInfoProvider deviceInfoProvider = _deviceInfoProvider.Value;
                Cloud.IRepository repository = _repository.Value;
                string platformName = _deviceInformation.PlatformType.ToString();
                string platformVersion = deviceInfoProvider.OSVersion;
                string appVersion = deviceInfoProvider.BuildVersionNumber;
                MobileAppVersionCheckResult? checkResult = await repository.GetMobileAppVersionCheckAsync(platformName, platformVersion, appVersion);

                if (checkResult != null)
                {
                    _logger.Debug(() => $"Result of cloud version check: {checkResult}");

                    IStorageService storageService = _storageService.Value;
                    // On first run this creates and saves an empty history, so ShouldPromptUser
                    // sees no earlier prompt.
                    AppVersionCheckInformation info = GetVersionCheckInformation(storageService);
                    if (info.ShouldPromptUser(checkResult, appVersion))
                    {
                        await PromptUserWithAppVersionAsync(info, checkResult, appVersion);
                        // The history is saved after the prompt whatever the user chose, so a
                        // dismissal also stops further prompts for this version.
                        info.LastVersionShownToUser = checkResult.LatestVersion;
                        info.DateShownToUser = DateTime.Now;
                        SaveVersionCheckInformation(storageService, info);
                    }
                    else
                    {
                        _logger.Debug(() =>
                            $"Not prompting user for updated version '{checkResult.LatestVersion}'. Current version is '{appVersion}'. Last prompted for '{info.LastVersionShownToUser}' on {info.DateShownToUser}");
                    }

                    HasChecked = true;
                }
            }
            catch (Exception ex)
            {
                // We should eat the exception here as we do not want to hinder/prevent app launch
                _logger.Info($"Unable to query the mobile app version from the server. Error is {ex.Message}");
            }
        }

        private async Task PromptUserWithAppVersionAsync(AppVersionCheckInformation info, MobileAppVersionCheckResult checkResult, string currentVersion)
        {
            _logger.Debug(() =>
                $"Prompting user for updated version '{checkResult.LatestVersion}'. Current version is '{currentVersion}'. Last prompted for '{info.LastVersionShownToUser}'");

            IDialogService dialogService = _dialogService.Value;
            string title = FeatureResources.AppVersionCheckNewerVersionAvailablePrompt;
            bool result;

            string updateOption = FeatureResources.AppVersionCheckNewerVersionAvailableUpdate;
            string dismissOption = FeatureResources.AppVersionCheckNewerVersionAvailableDismiss;

            // Only a true result leads to OpenBelreRaInStore; any other answer just returns.
            result = await dialogService.ShowPromptAsync(title, null, updateOption, dismissOption);

            if (result)
            {
                _externalAppService.Value.OpenBelreRaInStore();
            }
        }

        private AppVersionCheckInformation GetVersionCheckInformation(IStorageService storageService)
        {
            // Null is the fallback when nothing is stored under the key, which triggers the
            // create-and-save path below.
            AppVersionCheckInformation? info = storageService.LoadAndDeserializePreference<AppVersionCheckInformation?>(VersionCheckInfoKey, null);
            if (info == null)
            {
                info = new AppVersionCheckInformation();
                SaveVersionCheckInformation(storageService, info);
            }

            return info;
        }

        private void SaveVersionCheckInformation(IStorageService storageService, AppVersionCheckInformation info)
        {
            storageService.SerializeAndSavePreference(VersionCheckInfoKey, info);
        }

        internal class AppVersionCheckInformation
        {
            /// <summary>
            /// Waiting periods in days after the release date: one for mandatory upgrades, seven
            /// otherwise.
            /// </summary>
            private const int Day = 1;
            private const int Week = 7;

            public string LastVersionShownToUser
            {
                get;
                set;
            } = string.Empty;

            public DateTime DateShownToUser
            {
                get;
                set;
            } = DateTime.MinValue;

            /// <summary>
            /// Example: release five days ago, newer version never shown. With ShouldUpgrade true
            /// the one-day wait has passed and it returns true; without it the seven-day wait has
            /// not, so false. A missing release date always gives false.
            /// </summary>
            public bool ShouldPromptUser(MobileAppVersionCheckResult checkResult, string applicationVersion)
            {
                if (!checkResult.LatestVersionReleaseDate.HasValue)
                {
                    return false;
                }

                if (!IsVersionUpgradable(checkResult, applicationVersion))
                {
                    return false;
                }

                // A mandatory upgrade less than one day old falls through to the seven-day test,
                // which then also fails.
                if (checkResult.ShouldUpgrade)
                {
                    // if the mandatory flag is set minimal time passed
                    if (DateTime.UtcNow > checkResult.LatestVersionReleaseDate.Value.AddDays(Day))
                    {
                        return true;
                    }
                }

                // time from deployment passed
                if (DateTime.UtcNow > checkResult.LatestVersionReleaseDate.Value.AddDays(Week))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Example: latest 2.5.0, app 2.4.1 and nothing shown yet gives true; if 2.5.0 was
            /// already shown, equal is not less, so false. A version string on either side that
            /// fails to parse, or an app already at or above the latest, also gives false.
            /// </summary>
            private bool IsVersionUpgradable(MobileAppVersionCheckResult checkResult, string applicationVersion)
            {
                bool shouldPrompt = false;
                if (Version.TryParse(checkResult.LatestVersion, out Version? latestVersion) && Version.TryParse(applicationVersion, out Version? appVersion) &&
                    latestVersion > appVersion)
                {
                    // A stored value that is not empty but fails to parse blocks the prompt,
                    // because the TryParse branch is then false.
                    shouldPrompt = string.IsNullOrEmpty(LastVersionShownToUser) ||
                                   (Version.TryParse(LastVersionShownToUser, out Version? lastVersionShownToUser) && lastVersionShownToUser < latestVersion);
                }

                return shouldPrompt;
            }
        }
    }
}
