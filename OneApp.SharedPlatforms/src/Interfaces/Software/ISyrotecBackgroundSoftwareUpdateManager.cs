/*
 * Software update manager that loads update info, optionally for a specific version, then starts
 * or resumes the transfer, installs the update, and can reconnect to finish it or force the
 * transfer to stop. Progress is reported through an event, and the current info and state can be
 * read.
 */
using OneApp.Core.Models.Product.Software;
using System;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Software;

public interface ISyrotecBackgroundSoftwareUpdateManager
{
    /// <summary>
    /// Image Transfer: Event which passes a SoftwareUpdateProgress type with progress information 
    /// </summary>
    event EventHandler<SoftwareUpdateProgress> TransferStateChanged;

    IPortableProductFirmwareUpdateInformation CurrentUpdateInfo { get; }
    CommonSoftwareUpdateStatesEnum CurrentUpdateState { get; }
    bool SupportsCombinedOta { get; }

    Task LoadLatestSoftwareUpdateInfoAsync(string specificVersion = "");
    Task StartOrResumeUpdateIfNeededAsync(string softwareVersionTarget = null);
    Task InstallUpdateAsync();
    void ForceStopSoftwareUpdateTransfer();
    Task ReconnectAndCompleteUpdateAsync();
}
