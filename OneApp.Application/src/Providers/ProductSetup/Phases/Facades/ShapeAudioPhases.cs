/*
 * Builds the Shape setup phases, creating a new phase on each call. Every phase gets the task
 * factory, and three of the five also get the navigation service.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Application.Providers.ProductSetup.Phases.Shape;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.Facades;

public class ShapeAudioPhases : IShapeAudioPhases
{
    private readonly INavigationService _navigationService;
    private readonly ISetupTaskFactory _setupTaskFactory;

    /// <summary>
    /// Dependencies are assigned in an explicit constructor here rather than a primary constructor.
    /// They are stored once and shared by every phase built.
    /// </summary>
    public ShapeAudioPhases(INavigationService navigationService, ISetupTaskFactory setupTaskFactory)
    {
        _navigationService = navigationService;
        _setupTaskFactory = setupTaskFactory;
    }

    /// <summary>
    /// AskSkipShapeDesignPhase and ShapeConfigurationCompletedPhase take only the task factory.
    /// </summary>
    public IProductSetupPhase AskSkipShapeDesignPhase() => new AskSkipShapeDesignPhase(_setupTaskFactory);

    public IProductSetupPhase FindShapeDesignPhase() => new FindShapeDesignPhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase FinalizeShapeSetupPhase() =>
        new FinalizeShapeSetupPhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase ShapeDiagnosticsPhase() => new ShapeDiagnosticsPhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase ShapeConfigurationCompletedPhase() =>
        new ShapeConfigurationCompletedPhase(_setupTaskFactory);
}
