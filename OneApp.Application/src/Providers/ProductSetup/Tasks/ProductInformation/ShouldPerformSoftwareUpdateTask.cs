using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// Lets the software update phase run only when the check state is UpdateAvailable; every other
/// listed state skips it.
/// </summary>
public class ShouldPerformSoftwareUpdateTask : SetupTask<Boolean>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ShouldPerformSoftwareUpdateTask));

    public ShouldPerformSoftwareUpdateTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Log and/or skip the software update phase if needed based on the update check result.
        // If SetupUpdateCheckState.UpdateAvailable is set, the software update phase will be started.
        switch (parameters.UpdateStateCheck)
        {
            // No check has been made
            case SetupUpdateCheckState.Unknown:
                _logger.Warn("No check for updates available have been made. Please be sure that you have executed GetUpdateAvailableInfoTask before this task.");
                // this could potentially happen if the phases are called everytime on rerun as some task might not have been rerun.
                // but we can't rerun all of them ever time either
                executionContext.SkipCurrentPhase = true;
                break;
            // Updating is system wise disabled
            case SetupUpdateCheckState.SoftwareUpdatingDisabled:
            case SetupUpdateCheckState.Unsupported:
                _logger.Info("Updating is either disabled during setup or not supported by the app.");
                executionContext.SkipCurrentPhase = true;
                break;
            // No updates has been discovered
            case SetupUpdateCheckState.NothingAvailable:
            case SetupUpdateCheckState.UpdateComplete:
                _logger.Info("No updates available. Skipping the component");
                executionContext.SkipCurrentPhase = true;
                break;
            // Only available update state is UpdateAvailable - we proceed with the software update phase.
            case SetupUpdateCheckState.UpdateAvailable:{
                _logger.Info("An update is available and we will proceed");
                break;
            }
        }
    }
}
