/*
 * Supplies the two legacy-audio setup phases. Each call builds a new phase from the injected task
 * factory and navigation service.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.Facades;

public class LegacyAudioPhases(
    INavigationService navigationService,
    ISetupTaskFactory setupTaskFactory) : ILegacyAudioPhases
{
    private readonly INavigationService _navigationService = navigationService;
    private readonly ISetupTaskFactory _setupTaskFactory = setupTaskFactory;

    public IProductSetupPhase ReadyForSetupPhase()
    {
        return new LegacyReadyForSetupPhase(_setupTaskFactory, _navigationService);
    }

    public IProductSetupPhase ConnectToHotspotPhase()
    {
        // ConnectToHotspotPhase builds LegacyConnectToHotspsotSetupPhase, whose class name is
        // spelled that way.
        return new LegacyConnectToHotspsotSetupPhase(_setupTaskFactory, _navigationService);
    }
}
