/*
 * Builds a two-component phase for identifying powerlink speakers. The first component starts
 * loading and then navigates to the powerlink identify view. The second runs the left/right
 * channel task and then navigates to the speaker role view.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ConnectedSpeakers;

public class PowerLinkIdentifySpeakersPhase : ProductSetupPhase
{
    public PowerLinkIdentifySpeakersPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) :
        base(setupTaskFactory)
    {
        var identifyPowerlinkComponent = new ProductSetupComponent("identifyPowerlinkComponentComponent")
            .AddTask(setupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(
                navigationService.NavigateToPowerlinkIdentifyView));
        Components.Add(identifyPowerlinkComponent);


        // Added after the identify component, so it sits second in Components. Neither component
        // here is marked AutomaticallyProceed, and both end in a navigation task.
        var specifyChannelComponent = new ProductSetupComponent("specifyChannelComponent")
            .AddTask(setupTaskFactory.CreateShouldShowPowerLinkLeftRightChannelTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(
                navigationService.NavigateToPowerLinkSpeakerRoleView));
        Components.Add(specifyChannelComponent);
    }
}
