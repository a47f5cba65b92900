/*
 * Updates the firmware of a portable audio case. A warning comes first, then the case is put into
 * DFU mode, then the case firmware task runs, and finally the case firmware is registered and the
 * update is finished. The components are added to Components in the order they are declared.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.PortableAudio;

public class CaseAppFirmwarePhase : ProductSetupPhase
{
    public CaseAppFirmwarePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
        : base(setupTaskFactory)
    {
        var warningComponent = new ProductSetupComponent("caseWarning")
            .AddTask(SetupTaskFactory.CreatePreCaseUpdateWarningTask());
        Components.Add(warningComponent);

        var dfuMode = new ProductSetupComponent("dfuMode")
            .AddTask(SetupTaskFactory.CreateGoToFromSettingsSoftwareUpdateTask())
            .AddTask(SetupTaskFactory.CreateSetCaseDFUModeTask())
            .AutomaticallyProceed();
        // ComponentCanRetryFrom is called as a separate statement and given dfuMode itself. The
        // retry point is therefore the DFU component, not the warning before it.
        dfuMode.ComponentCanRetryFrom(dfuMode);
        Components.Add(dfuMode);

        var caseSoftwareUpdateComponent = new ProductSetupComponent("CaseSoftwareUpdate")
            .AddTask(SetupTaskFactory.CreateCaseAppFirmwareTask())
            .AutomaticallyProceed();
        Components.Add(caseSoftwareUpdateComponent);

        // The register task and the finish task share one component, and the finish task is added
        // second. This component has no AutomaticallyProceed call.
        var registerWithCloudComponent = new ProductSetupComponent("registerWithCloud")
            .AddTask(SetupTaskFactory.CreateRegisterCaseAppFirmwareTask())
            .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask());
        Components.Add(registerWithCloudComponent);
    }
}
