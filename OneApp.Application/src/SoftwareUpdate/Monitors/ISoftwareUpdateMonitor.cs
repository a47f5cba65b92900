/*
 * Reports software update progress through two events, one regular and one for developers. It
 * keeps the latest progress in LastProgress, gets told when the update finishes, and collects
 * developer OTA errors appended along the way.
 */
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Software.Developer;
using System.Collections.Generic;

namespace OneApp.Application.SoftwareUpdate.Monitors;

public interface ISoftwareUpdateMonitor
{
    event EventHandler<SoftwareUpdateProgress> SoftwareProgressUpdated;

    event EventHandler<SoftwareUpdateProgress> SoftwareProgressForDevelopersUpdated;

    SoftwareUpdateProgress LastProgress { get; }

    void SendProgress(SoftwareUpdateProgress progress);

    void Finish();

    void SendProgressForDevelopers(SoftwareUpdateProgress progress);

    List<DeveloperOtaErrorInfo> DeveloperErrors { get; }

    void AppendError(DeveloperOtaErrorInfo error);
}
