/*
 * Assembles the stereo-pair phase started from settings as ten components, added in this order:
 * capability checks, navigation to channel choice, pair creation, a cloud update, a stereo test
 * sound, listening-mode creation, settings sync, a default listening mode, a naming screen and
 * setting the name on the product. Only the two components that end in a navigation task lack
 * AutomaticallyProceed; every other component is marked with it.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ConnectedSpeakers;

public class StereoPairMozartFromSettingsPhase : ProductSetupPhase
{
    public StereoPairMozartFromSettingsPhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService) : base(setupTaskFactory)
    {
        // Marks the run as from settings and starts loading, then runs three stereo-pair
        // determination tasks in a row: one using digital powerlink, a general one and a DPL one.
        // It is kept in a typed local because the next component names it as its retry point.
        ProductSetupComponent checkStereoPairCapability = new ProductSetupComponent("checkStereoPairCapability")
            .AddTask(setupTaskFactory.CreateFromSettingsTask())
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateDetermineStereoPairUsingDigitalPowerLinkTask())
            .AddTask(SetupTaskFactory.CreateDetermineStereoPairTask())
            .AddTask(SetupTaskFactory.CreateDetermineStereoPairDPLTask())
            .AutomaticallyProceed();
        Components.Add(checkStereoPairCapability);

        // ComponentCanRetryFrom refers to checkStereoPairCapability, so that component has to be
        // created before this one. The navigation to channel choice follows the
        // navigation-decision task.
        var determineStereoPairNavigation = new ProductSetupComponent("determineStereoPairNavigation")
            .AddTask(SetupTaskFactory.CreateDetermineStereoPairNavigationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToStereoPairChooseChannel))
            .ComponentCanRetryFrom(checkStereoPairCapability);

        Components.Add(determineStereoPairNavigation);

        // Repeats the from-settings and start-loading tasks that the first component already ran,
        // then runs the general and the DPL stereo-pair tasks back to back.
        var createPair = new ProductSetupComponent("createPair")
            .AddTask(setupTaskFactory.CreateFromSettingsTask())
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateStereoPairTask())
            .AddTask(SetupTaskFactory.CreateStereoPairDPLTask())
            .AutomaticallyProceed();
        Components.Add(createPair);

        var updateCloud = new ProductSetupComponent("updateCloud")
            .AddTask(setupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateUpdateConfiguredSetupOnCloudTask())
            .AutomaticallyProceed();
        Components.Add(updateCloud);

        var playSoundAsStereo = new ProductSetupComponent("playSoundAsStereo")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreatePlaySoundAsStereoPairTask())
            .AutomaticallyProceed();
        Components.Add(playSoundAsStereo);

        var createListeningModes = new ProductSetupComponent("createListeningModes")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateListeningModes())
            .AutomaticallyProceed();
        Components.Add(createListeningModes);

        var syncSettings = new ProductSetupComponent("syncSettings")
            .AddTask(SetupTaskFactory.CreateSyncPairSettings())
            .AutomaticallyProceed();
        Components.Add(syncSettings);

        var setDefaultListeningMode = new ProductSetupComponent("setDefaultListeningMode")
            .AddTask(SetupTaskFactory.CreateSetDefaultListeningMode())
            .AutomaticallyProceed();
        Components.Add(setDefaultListeningMode);

        var choosePairName = new ProductSetupComponent("choosePairName")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToStereoPairNaming));
        Components.Add(choosePairName);

        // The local is named stereoPairSetNameOnProduct but the component name is
        // setNameOnProduct. useMultiSpeakerNameLogic is true for this pair naming.
        var stereoPairSetNameOnProduct = new ProductSetupComponent("setNameOnProduct")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateSetNameOnProductTask(useMultiSpeakerNameLogic: true))
            .AutomaticallyProceed();
        Components.Add(stereoPairSetNameOnProduct);
    }
}
