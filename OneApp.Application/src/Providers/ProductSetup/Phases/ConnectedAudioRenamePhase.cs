/*
 * Handles renaming for connected audio products. A component marked with AutomaticallyProceed
 * shows loading and runs the skip-name task. A second component then navigates to the screen for
 * setting the product's friendly name.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class ConnectedAudioRenamePhase : ProductSetupPhase
{
    public ConnectedAudioRenamePhase(ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService)
        : base(setupTaskFactory)
    {
        var skipComponent = new ProductSetupComponent("RenameSkip")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateSkipNameTask())
            .AutomaticallyProceed();
        Components.Add(skipComponent);

        var renameComponent = new ProductSetupComponent("Rename")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetProductFriendlyName));
        Components.Add(renameComponent);
    }
}
