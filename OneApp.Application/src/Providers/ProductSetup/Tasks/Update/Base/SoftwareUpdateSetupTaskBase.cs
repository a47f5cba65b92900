using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Software.Developer;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;

/// <summary>
/// Base of the software update steps: passes each step's update state and progress on to the
/// software update monitor that the update pages listen to.
/// </summary>
public abstract class SoftwareUpdateSetupTaskBase : SetupTask<bool>
{
    private readonly ISoftwareUpdateMonitor _softwareUpdateMonitor;

    protected SoftwareUpdateSetupTaskBase(IAppLoader appLoader, ISoftwareUpdateMonitor softwareUpdateMonitor)
        : base(appLoader)
    {
        _softwareUpdateMonitor = softwareUpdateMonitor;
    }

    protected void UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum state)
    {
        _softwareUpdateMonitor.SendProgress(new SoftwareUpdateProgress(state));
    }

    protected void UpdateMonitorWithProgress(CommonSoftwareUpdateStatesEnum state, double progressInPercentage)
    {
        _softwareUpdateMonitor.SendProgress(new SoftwareUpdateProgress(state, progressInPercentage));
    }

    protected void UpdateMonitorWithSoftwareUpdateProgress(SoftwareUpdateProgress progress)
    {
        _softwareUpdateMonitor.SendProgress(progress);
    }

    protected void UpdateMonitorWithSoftwareUpdateProgressForDevelopers(SoftwareUpdateProgress progress)
    {
        _softwareUpdateMonitor.SendProgressForDevelopers(progress);
    }

    protected void AddError(DeveloperOtaErrorInfo error) => _softwareUpdateMonitor.AppendError(error);

    protected void SetTaskLoadingState(bool enabled) => IsTaskLoading = enabled;
}
