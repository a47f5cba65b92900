/*
 * Drives a product setup flow. StartSetupAsync begins it from SetupParameters, and navigation
 * calls then move forward, skip a phase, or go back by component, navigation component or phase.
 * AwaitCompletionAsync reports the outcome as a bool.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Models.Messaging;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Interfaces.ProductSetup;

public interface IProductSetupConductor
{
    #region Properties

    ISetupParameters Parameters { get; }

    public ISetupTaskExecutor Executor { get; }

    /// <summary>
    /// Settable, so components can record the error to show.
    /// </summary>
    ErrorMessageBlock? ErrorMessage { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// An optional ProductParameter can be handed on when moving forward.
    /// </summary>
    Task NextComponentAsync(ProductParameter? param = null);

    Task SkipCurrentPhaseAsync();

    /// <summary>
    /// Reports whether going back worked and how many steps were backtracked to reach a navigation
    /// component.
    /// </summary>
    public (bool backSuccessful, int numberOfBacktracksMade) GoBackToPreviousNavigationComponent();

    public void GoBackToPreviousComponent();

    public Task GoBackToPreviousPhaseAsync();

    public Task StartSetupAsync(SetupParameters setup);

    Task ExitSetupFlowAsync();

    Task<bool> AwaitCompletionAsync();

    #endregion
}
