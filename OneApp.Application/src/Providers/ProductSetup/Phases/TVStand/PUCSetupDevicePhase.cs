/*
 * Walks through setting up a PUC device on a TV stand. It covers the cable tutorial, the placement
 * tutorial, connected device selection, input type selection and standby. Each component is added
 * to Components right after it is built, so their order is the declaration order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.TVStand;

public class PUCSetupDevicePhase : ProductSetupPhase
{
    /// <summary>
    /// Navigation tasks here use lambdas rather than method groups. Either way, each delegate calls
    /// navigationService only when it is invoked, not while the phase is built.
    /// </summary>
    public PUCSetupDevicePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        //Cable
        var cableComponent = new ProductSetupComponent("pucTutorialComponent")
            .AddTask(SetupTaskFactory.CreateShouldShowPUCIntroTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPucCableTutorial()));

        // The cable tutorial navigation is added after the PUC intro check, in the same component.
        Components.Add(cableComponent);

        // Tutorial
        var setupPucComponent = new ProductSetupComponent("pucTutorialPlacePUCComponent")
            .AddTask(SetupTaskFactory.CreateShouldShowTutorialPlacePUCTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPucTutorialPlacePUC()));

        // Like the cable component, this one puts a should-show check before its navigation task.
        Components.Add(setupPucComponent);

        // Select PUC and Start Setup
        var connectedDeviceComponent = new ProductSetupComponent("pucConnectedDeviceComponent")
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPucConnectedDevice()));

        // From here on, each component holds only a navigation task, with no check before it.
        Components.Add(connectedDeviceComponent);

        // Select PUC input type
        var pucConnectedInputComponent = new ProductSetupComponent("pucConnectedInputComponent")
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPucConnectedInput()));

        Components.Add(pucConnectedInputComponent);

        // The standby component is added last.
        var setupPUCInStandbyComponent = new ProductSetupComponent("pucStandbyComponent")
           .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPucStandby()));
        Components.Add(setupPUCInStandbyComponent);
    }
}
