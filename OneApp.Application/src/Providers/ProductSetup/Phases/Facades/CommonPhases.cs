/*
 * Builds the setup phases shared across flows. It hands each phase the task factory and, where
 * that phase takes one, the navigation service the facade received in its constructor. Every
 * method constructs a new phase object on each call, so nothing is cached and two calls give two
 * separate instances that share the same injected services.
 */
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Application.Providers.ProductSetup.Phases;

namespace OneApp.Application.Providers.ProductSetup.Phases.Facades;

public class CommonPhases : ICommonPhases
{
    private readonly INavigationService _navigationService;
    private readonly ISetupTaskFactory _setupTaskFactory;

    public CommonPhases(INavigationService navigationService, ISetupTaskFactory setupTaskFactory)
    {
        _navigationService = navigationService;
        _setupTaskFactory = setupTaskFactory;
    }

    public IProductSetupPhase AssetPhase() => new AssetPhase(_setupTaskFactory);
    public IProductSetupPhase ErrorPhase() => new ErrorPhase(_setupTaskFactory);
    public IProductSetupPhase AbortPhase() => new AbortPhase(_setupTaskFactory);
    public IProductSetupPhase EmptyPhase() => new EmptyPhase(_setupTaskFactory);
    /// <summary>
    /// AddToAccountPhase and the methods after it, except SetupInitializePhase, also pass the
    /// navigation service; the first four take only the factory.
    /// </summary>
    public IProductSetupPhase AddToAccountPhase() => new AddToAccountPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase FinalizePhase() => new FinalizePhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase SetupInitializePhase() => new SetupInitializePhase(_setupTaskFactory);
    public IProductSetupPhase DonePhase() => new DonePhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase PushMarketingPermissionPhase() => new PushMarketingPermissionPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase DetermineFinalizePhase() => new DetermineFinalizePhase(_setupTaskFactory, _navigationService);
}
