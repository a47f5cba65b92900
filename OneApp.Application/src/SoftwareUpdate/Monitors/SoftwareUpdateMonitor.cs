/*
 * Collects software-update progress and developer error details and hands them to event
 * subscribers. The state between an update's start and its Finish call is the latest normal
 * progress plus an accumulated error list.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Software.Developer;

namespace OneApp.Application.SoftwareUpdate.Monitors;

public class SoftwareUpdateMonitor : ISoftwareUpdateMonitor
{
    public event EventHandler<SoftwareUpdateProgress>? SoftwareProgressUpdated;

    public event EventHandler<SoftwareUpdateProgress>? SoftwareProgressForDevelopersUpdated;

    public List<DeveloperOtaErrorInfo> DeveloperErrors { get; } = new();

    public SoftwareUpdateProgress? LastProgress { get; private set; }

    public void SendProgress(SoftwareUpdateProgress progress)
    {
        // Stored before raising the event, so a handler reading LastProgress sees this same value.
        LastProgress = progress;
        SoftwareProgressUpdated?.Invoke(this, progress);
    }

    /// <summary>
    /// Clears the stored progress and errors but leaves event subscriptions attached.
    /// </summary>
    public void Finish()
    {
        LastProgress = null;
        DeveloperErrors.Clear();
    }

    public void AppendError(DeveloperOtaErrorInfo error)
    {
        DeveloperErrors.Add(error);
    }

    public void SendProgressForDevelopers(SoftwareUpdateProgress progress)
    {
        // Developer progress is only raised as an event; it does not change LastProgress.
        SoftwareProgressForDevelopersUpdated?.Invoke(this, progress);
    }
}
