/*
 * Calibrates the rotation of a TV stand. It uses the first four components of
 * StandCalibrationSetupPhase (initialise, mount direction, left and right calibration) and stops
 * before any standby step. The components are added to Components in declaration order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.TVStand;

public class StandRotationCalibrationSetupPhase : ProductSetupPhase
{
    /// <summary>
    /// Each component and task here is a new instance, so none are shared with
    /// StandCalibrationSetupPhase even though the tasks match.
    /// </summary>
    public StandRotationCalibrationSetupPhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService)
        : base(setupTaskFactory)
    {
        //Initialize Component
        var initializeComponent = new ProductSetupComponent("intializeStandCalibration")
            .AddTask(SetupTaskFactory.CreateSetupLoadingTask())
            .AddTask(SetupTaskFactory.CreateDetermineStandConfigTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVStandCalibrateInfo));
        Components.Add(initializeComponent);

        //StandType Component
        var standTypeComponent = new ProductSetupComponent("standType")
            .AddTask(SetupTaskFactory.CreateDetermineStandTypeNavigationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVMountLeftRightSelect));
        // In this phase the mount direction component is named standType rather than
        // mountDirection.
        Components.Add(standTypeComponent);

        // Left Calibration Component
        var leftCalibrationComponent = new ProductSetupComponent("standLeftCalibration")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVStandLeftCalibrate));
        Components.Add(leftCalibrationComponent);

        // Right Calibration Component
        var rightCalibrationComponent = new ProductSetupComponent("standRightCalibration")
            .AddTask(SetupTaskFactory.CreateDetermineFloorStandNavigationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVStandRightCalibrate));
        // The right calibration component is the last one added, so the phase ends after the floor
        // stand check and the right calibration screen.
        Components.Add(rightCalibrationComponent);
    }
}
