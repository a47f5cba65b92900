/*
 * Builds the stereo pair flow as nine components in Add order. They check the pair capability,
 * pick the welcome navigation, show screens to choose channels, primary speaker and pair name,
 * create the pair, play a test sound as stereo, create listening modes and sync settings. The
 * components that end in a navigation task are not marked with AutomaticallyProceed. The first
 * component and the four from pair creation onward are marked.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class StereoPairPhase : ProductSetupPhase
    {
        public StereoPairPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // Combines the digital power link and plain stereo pair determine tasks with
            // CreateFromSettingsTask in one component. As the first Add, this component sits at
            // index 0.
            Components.Add(new ProductSetupComponent("checkStereoPairCapability")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateDetermineStereoPairUsingDigitalPowerLinkTask())
                .AddTask(SetupTaskFactory.CreateFromSettingsTask())
                .AddTask(SetupTaskFactory.CreateDetermineStereoPairTask())
                .AddTask(SetupTaskFactory.CreateDetermineStereoPairDPLTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("determineStereoPairNavigation")
                .AddTask(SetupTaskFactory.CreateDetermineStereoPairNavigationTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToStereoPairWelcome))
                .ComponentCanRetryFrom(Components[0]));
            
            Components.Add(new ProductSetupComponent("chooseChannels")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToStereoPairChooseChannel)));
            
            Components.Add(new ProductSetupComponent("choosePrimarySpeaker")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToStereoPairChoosePrimarySpeaker)));

            Components.Add(new ProductSetupComponent("choosePairName")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToStereoPairNaming)));
            
            // Holds both the plain and the DPL pair creation tasks, matching the paired determine
            // tasks in the first component.
            Components.Add(new ProductSetupComponent("createStereoPair")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateStereoPairTask())
                .AddTask(SetupTaskFactory.CreateStereoPairDPLTask())
                .AutomaticallyProceed());
            
            Components.Add(new ProductSetupComponent("playSoundAsStereo")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreatePlaySoundAsStereoPairTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("createListeningModes")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateListeningModes())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("syncSettings")
                .AddTask(SetupTaskFactory.CreateSyncPairSettings())
                .AutomaticallyProceed());
        }
    }
}
