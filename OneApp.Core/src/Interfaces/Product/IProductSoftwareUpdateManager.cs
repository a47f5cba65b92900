/*
 * Extends the shared update contract with product-specific operations. These cover update checks,
 * fetching full and accessory update info, toggling automatic updates and a language-specific
 * update run. ShouldCheckForUpdates is a plain settable flag that callers read before deciding to
 * check.
 */
using OneApp.Core.Models.Product.Software;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductSoftwareUpdateManager : ISharedProductSoftwareUpdateManager
    {
        bool ShouldCheckForUpdates { get; set; }

        /// <summary>
        /// Works like the shared RunUpdateProcessAsync but also takes a language code and requires
        /// a target version. Progress is pushed through the callback while the task runs.
        /// </summary>
        Task<SoftwareUpdateResult> RunLanguageUpdateProcessAsync(
          Action<SoftwareUpdateProgress> progressCallback,
          string softwareVersionTarget,
          string languageCode, bool withAnalytics = true, CancellationToken token = default);

        Task<SetupUpdateCheckState> CheckForUpdateAvailableAsync();

        Task<FullSoftwareUpdateInfo> GetSpecificFullSoftwareUpdateInfoAsync();

        Task<AccessoriesSoftwareUpdateInfo> GetAccessoriesSoftwareUpdateInfoAsync(string version);

        Task<bool> SetAutomaticallyUpdateAsync(bool shouldAutomaticallyUpdate);

        /// <summary>
        /// Returns an unnamed pair of strings.
        /// </summary>
        Task<(string, string)> GetSimpleSWStatusAsync();
    }
}
