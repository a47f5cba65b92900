/*
 * Reports a background software update that can never proceed. The state reads are fixed: Failed,
 * no combined OTA, an empty version, background update off and no update info. The load, resume
 * and reconnect calls complete at once with Task.CompletedTask, while install and transfer route
 * to DebugTask.ShouldNotBeCalledAsync.
 */
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableBackgroundSoftwareUpdateManager : ISyrotecBackgroundSoftwareUpdateManager
{
    public event EventHandler<SoftwareUpdateProgress>? TransferStateChanged;

    public CommonSoftwareUpdateStatesEnum CurrentUpdateState => CommonSoftwareUpdateStatesEnum.Failed;

    public bool SupportsCombinedOta => false;
    public string SoftwareUpdateVersion => string.Empty;

    public bool IsBackgroundSoftwareUpdateEnabled => false;
    public IPortableProductFirmwareUpdateInformation? CurrentUpdateInfo => null;

    public void CancelSoftwareTransferCompletedNotification()
    {
        DebugTask.ShouldNotBeCalledAsync();
    }

    public Task LoadLatestSoftwareUpdateInfoAsync(string specificVersion = "")
    {
        return Task.CompletedTask;
    }

    public Task InstallUpdateAsync()
    {
        // Subscribers receive a Failed progress with -1 in both numeric fields before the
        // DebugTask call is made. The event is raised synchronously on the caller's thread.
        TransferStateChanged?.Invoke(this, new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.Failed, -1, -1));
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task StartSoftwareUpdateTransferAsync(IPortableProductFirmwareUpdatePackage? package = null, string? softwareVersionTarget = null, bool withAnalytics = true)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task StartOrResumeUpdateIfNeededAsync(string specificVersion = "")
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// No transfer ever runs in this class, so there is nothing to stop and no event is raised.
    /// </summary>
    public void ForceStopSoftwareUpdateTransfer()
    {
    }

    public Task ReconnectAndCompleteUpdateAsync()
    {
        return Task.CompletedTask;
    }

    public void ResetBackgroundUpdatePreference()
    {
    }
}
