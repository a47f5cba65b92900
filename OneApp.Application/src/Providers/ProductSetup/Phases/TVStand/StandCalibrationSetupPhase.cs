/*
 * Calibrates a motorised TV stand. After initialising, it selects the mount direction, calibrates
 * the left and right end positions, shows standby information, and calibrates and then sets the
 * standby position. Stand type and floor stand determination tasks come before several
 * navigations. Components are appended in declaration order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.TVStand;

public class StandCalibrationSetupPhase : ProductSetupPhase
{
    /// <summary>
    /// The constructor creates each task through its own factory call. The stand type and floor
    /// stand determination tasks are created twice, once for each component that uses them.
    /// </summary>
    public StandCalibrationSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
        : base(setupTaskFactory)
    {
        //Initialize Component
        var initializeComponent = new ProductSetupComponent("intializeStandCalibration")
            .AddTask(SetupTaskFactory.CreateSetupLoadingTask())
            .AddTask(SetupTaskFactory.CreateDetermineStandConfigTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVStandCalibrateInfo));
        // The first component adds a loading task, then the stand config determination, then the
        // calibration info navigation, in that order.
        Components.Add(initializeComponent);

        //StandType Component
        var standTypeComponent = new ProductSetupComponent("mountDirection")
            .AddTask(SetupTaskFactory.CreateDetermineStandTypeNavigationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVMountLeftRightSelect));
        // Named mountDirection here, while StandRotationCalibrationSetupPhase gives the same task
        // pair the name standType. That name is used below in this class for the standby info
        // component.
        Components.Add(standTypeComponent);

        // Left Calibration Component
        var leftCalibrationComponent = new ProductSetupComponent("standLeftCalibration")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVStandLeftCalibrate));
        Components.Add(leftCalibrationComponent);

        // Right Calibration Component
        var rightCalibrationComponent = new ProductSetupComponent("standRightCalibration")
            .AddTask(SetupTaskFactory.CreateDetermineFloorStandNavigationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVStandRightCalibrate));
        Components.Add(rightCalibrationComponent);

        //StandType Component
        var standTypeSetupComponent = new ProductSetupComponent("standType")
            .AddTask(SetupTaskFactory.CreateDetermineStandTypeNavigationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVInfoAboutStandby));
        // This is a second stand type component, with a separate determination task, that comes
        // before the standby information screen. Its name, standType, matches the mount direction
        // component in the rotation phase.
        Components.Add(standTypeSetupComponent);

        //Standby Calibration Component
        var standByCalibrationComponent = new ProductSetupComponent("standByCalibration")
            .AddTask(SetupTaskFactory.CreateDetermineFloorStandNavigationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateTVStandStandbyPosition));
        Components.Add(standByCalibrationComponent);

        //Set Standby position Component
        var setStanByPositionComponent = new ProductSetupComponent("setStandByPosition")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateSetStandByPositionTask())
            .AutomaticallyProceed();
        // This closing component starts loading before setting the standby position and has no
        // navigation task. It is marked with AutomaticallyProceed.
        Components.Add(setStanByPositionComponent);
    }
}
