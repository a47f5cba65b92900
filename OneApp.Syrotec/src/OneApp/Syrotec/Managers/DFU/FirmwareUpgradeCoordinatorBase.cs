/*
 * Keeps developer-facing transfer statistics for a firmware upgrade, but only in internal or debug
 * builds. Subclasses advance CurrentOffsetForCurrentPartition and feed the shared
 * UpdateTimeCalculator. SetDebuggingInfo then copies totals, progress, speed and the time estimate
 * into DeveloperProgressInfo. Any exception raised while doing so is caught and dropped, so it
 * never reaches the caller.
 */
using System;
using OneApp.Core.Managers;
using OneApp.Core.Models.Product.Software;
using OneApp.Utilities;

namespace OneApp.Syrotec.Managers.DFU;

public abstract class FirmwareUpgradeCoordinatorBase
{
    public DeveloperSoftwareUpdateProgress DeveloperProgressInfo { get; } = new DeveloperSoftwareUpdateProgress();
    protected SoftwareUpdateTimeCalculator UpdateTimeCalculator { get; } = new SoftwareUpdateTimeCalculator();

    /// <summary>
    /// Byte offset reached inside the partition being sent; added to the calculator's
    /// FirmwareDownloaded to get the overall count.
    /// </summary>
    protected int CurrentOffsetForCurrentPartition { get; set; }

    protected void SetDebuggingInfo(string ownerName)
    {
        // Release builds return here, so DeveloperProgressInfo keeps its defaults.
        if (!StaticBuildTypeManager.IsInternalOrDebug)
        {
            return;
        }

        try
        {
            DeveloperProgressInfo.ProductName = ownerName;
            DeveloperProgressInfo.TransferringTimestamp = DateTime.Now;

            // With no known total, progress is reported as 0 and remaining time as -1 instead of
            // asking the calculator for an estimate.
            if (UpdateTimeCalculator.TotalBytesToTransfer > 0)
            {
                var estimatedTime = UpdateTimeCalculator.GetTimeEstimation(CurrentOffsetForCurrentPartition);
                // Example: 40000 bytes from earlier partitions plus offset 2000 gives 42000
                // transferred bytes.
                var currentlyTransferred = UpdateTimeCalculator.FirmwareDownloaded + CurrentOffsetForCurrentPartition;
                var progress = UpdateTimeCalculator.CalculateProgress(CurrentOffsetForCurrentPartition);

                DeveloperProgressInfo.TotalBytesToTransfer = UpdateTimeCalculator.TotalBytesToTransfer;
                DeveloperProgressInfo.Progress = progress;
                DeveloperProgressInfo.TransferredBytes = currentlyTransferred;
                DeveloperProgressInfo.Speed = UpdateTimeCalculator.TransferSpeed;
                DeveloperProgressInfo.EstimatedTimeRemainingInSec = estimatedTime;
            }
            else
            {
                DeveloperProgressInfo.Progress = 0;
                DeveloperProgressInfo.EstimatedTimeRemainingInSec = -1;
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }
}
