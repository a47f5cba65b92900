/*
 * Adapts a settings-only product to the software-update contracts without ever running an update.
 * The two status queries read the version that ISettingsOnlyProductApi.GetProductInfoAsync
 * reports. Checks, update runs and the auto-update toggle all go to
 * DebugTask.ShouldNotBeCalledAsync, each with a failure or empty fallback value.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.SettingsOnly.Models;
using OneApp.Utilities;

namespace OneApp.SettingsOnly.Managers;
public class SettingsOnlySoftwareUpdateManager(ISettingsOnlyProductApi settingsOnlyProductApi) : IProductSoftwareUpdateManager, ISharedProductSoftwareUpdateManager
{
    private readonly ISettingsOnlyProductApi _settingsOnlyProductApi = settingsOnlyProductApi;

    /// <summary>
    /// Plain stored flag that nothing in this class reads.
    /// </summary>
    public bool ShouldCheckForUpdates { get ; set ; }

    public Task<SetupUpdateCheckState> CheckForUpdateAvailableAsync()
        => DebugTask.ShouldNotBeCalledAsync(SetupUpdateCheckState.ErrorCheckingSoftware);

    /// <summary>
    /// Reports the current version and marks nothing new as available. A version string that
    /// Version.TryParse rejects, such as "abc", leaves currentAppVersion null, while "1.2.3" yields
    /// version 1.2.3.
    /// </summary>
    public async Task<FullSoftwareUpdateInfo> GetNewFullSoftwareUpdateInfoIfAnyAsync()
    {
        var productInfo = await _settingsOnlyProductApi.GetProductInfoAsync();
        _ = Version.TryParse(productInfo.SoftwareVersion, out var currentAppVersion);

        return new FullSoftwareUpdateInfo(currentAppVersion, false, null, false, null, false);
    }

    public Task<FullSoftwareUpdateInfo?> GetSpecificFullSoftwareUpdateInfoAsync()
        => DebugTask.ShouldNotBeCalledAsync<FullSoftwareUpdateInfo?>(null);

    public Task<SoftwareUpdateResult> RunLanguageUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string softwareVersionTarget, string languageCode, bool withAnalytics = true, CancellationToken token = default)
        => DebugTask.ShouldNotBeCalledAsync(SoftwareUpdateResult.ErrorDownloading);

    public Task<SoftwareUpdateResult> RunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string? softwareVersionTarget = null, bool withAnalytics = true, CancellationToken token = default)
        => DebugTask.ShouldNotBeCalledAsync(SoftwareUpdateResult.ErrorDownloading);

    public Task<bool> SetAutomaticallyUpdateAsync(bool shouldAutomaticallyUpdate)
        => DebugTask.ShouldNotBeCalledAsync(false);

    /// <summary>
    /// Returns the version string exactly as reported, without parsing it, as the first element,
    /// and an empty string as the second.
    /// </summary>
    public async Task<(string, string)> GetSimpleSWStatusAsync()
    {
        var productInfo = await _settingsOnlyProductApi.GetProductInfoAsync();

        return (productInfo.SoftwareVersion, string.Empty);
    }

    /// <summary>
    /// Completes at once with a null result, whatever version is passed.
    /// </summary>
    public Task<AccessoriesSoftwareUpdateInfo> GetAccessoriesSoftwareUpdateInfoAsync(string version)
    {
        return Task.FromResult<AccessoriesSoftwareUpdateInfo>(null!);
    }
}
