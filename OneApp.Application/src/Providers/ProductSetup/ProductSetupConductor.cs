/*
 * Runs a product setup flow made of phases, each holding components whose tasks the executor runs.
 * StartSetupAsync resets the state and builds an execution context from the flow definition's
 * initial phase. NextComponentAsync then refills the component queue from the next phase whenever
 * the queue is empty, dequeues and runs one component, and reads the context flags to decide
 * whether to recurse, stop or wait for another call. Every executed component is pushed onto a
 * history stack, which the back-navigation methods pop to re-queue components. A secondary flow
 * stashes the first flow's parameters and context and restores them when it finishes, and
 * AwaitCompletionAsync exposes the flow's outcome as a task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.ProductSetup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;
using OneApp.Utilities.Threading;

namespace OneApp.Application.Providers.ProductSetup;

/// <summary>
/// Holds the per-flow state shared by all entry points. Methods mutate the same queue, stack and
/// context, so calls are expected to happen one at a time.
/// </summary>
public class ProductSetupConductor : IProductSetupConductor
{
    // Fields
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSetupConductor));
    private readonly INavigationService _navigationService;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IConnectOnLaunchManager _connectOnLaunchManager;
    private readonly IProductList _productList;
    /// <summary>
    /// A non-null value marks a setup as active. CleanUp resets it to null, and
    /// NextComponentAsync's guard relies on that.
    /// </summary>
    private SetupParameters? _setupParameters;
    private SetupExecutionContext? _executionContext;
    private TaskCompletionSource<bool>? _completionSource;
    /// <summary>
    /// Saved context of the outer flow while a secondary flow runs. It is restored and cleared when
    /// the secondary flow finishes.
    /// </summary>
    private SetupFlowInfo? _firstSetupParameters;
    /// <summary>
    /// Used to compute the setup duration reported in the finished analytics message.
    /// </summary>
    private DateTime _setupStartTime = DateTime.UtcNow;

    public ProductSetupConductor(
        ISetupTaskExecutor setupTaskExecutor,
        INavigationService navigationService,
        ITinyMessengerHub tinyMessengerHub,
        IConnectOnLaunchManager connectOnLaunchManager,
        IProductList productList)
    {
        _navigationService = navigationService;
        _tinyMessengerHub = tinyMessengerHub;
        _connectOnLaunchManager = connectOnLaunchManager;
        Executor = setupTaskExecutor;
        _productList = productList;

        // _componentQueue contains remaining components to be executed. Index [0] is next to being executed.
        ComponentQueue = new Queue<IProductSetupComponent>();

        // _componentHistoryQueue contains previous components for backwards traversal. Index [0] is first previous.
        ComponentHistoryQueue = new Stack<IProductSetupComponent>();

        // Each GoingBackInSetup message re-queues exactly one component from the history.
        _tinyMessengerHub.Subscribe<GoingBackInSetup>(WentBackInSetup);
    }

    // Properties
    public ISetupParameters? Parameters => _setupParameters;

    public ISetupTaskExecutor Executor { get; }

    public ErrorMessageBlock? ErrorMessage { get; set; }

    private Queue<IProductSetupComponent> ComponentQueue { get; }

    private Stack<IProductSetupComponent> ComponentHistoryQueue { get; }

    public async Task StartSetupAsync(SetupParameters setup)
    {
        // A non-secondary start while parameters are still set means the previous flow never
        // reached CleanUp.
        if (_setupParameters != null && !setup.IsSecondaryFlow)
        {
            _logger.Warn("Last setup was not cleaned up correctly.");
            CleanUp();
        }

        if (setup.IsSecondaryFlow)
        {
            // The current flow's parameters and context are stashed so the finish branch in
            // NextComponentAsync can resume them. CleanUp then drops the active parameters before
            // the new ones are assigned.
            _firstSetupParameters = new SetupFlowInfo
            {
                SetupParameters = _setupParameters,
                ExecutionContext = _executionContext,
            };

            CleanUp();
        }

        _setupStartTime = DateTime.UtcNow;
        // The executor, history and queue are emptied so nothing from an earlier flow leaks into
        // this one.
        Executor.Clear();
        ComponentHistoryQueue.Clear();
        ComponentQueue.Clear();
        _setupParameters = setup ?? throw new ArgumentNullException(nameof(setup), "SetupProgress is null");

        if (_setupParameters.ProductSetup == null)
        {
            throw new ArgumentNullException(nameof(_setupParameters.ProductSetup), "ProductSetup must be set");
        }

        _logger.Info($"Starting setup flow for category {_setupParameters.SetupCategory} product {_setupParameters.ProductSetup.DisplayName}");

        // The context is seeded from the initial phase. The first LoadNextPhase call, made inside
        // NextComponentAsync, moves CurrentPhase to NextPhase and loads that phase's components.
        _executionContext = new SetupExecutionContext(_setupParameters.ProductSetupFlowDefinition.InitialPhase)
        {
            SetupTaskExecutor = Executor
        };

        // The analytics display name prefers the advertised type of a portable BLE product, then
        // of a connected BLE product, then the setup's own display name.
        var displayInfo = setup.BlePortableAudioProduct?.OptionalAdvertisedProductType?.DisplayName ??
                          setup.BleConnectedAudioProduct?.OptionalAdvertisedProductType?.DisplayName ??
                          setup.ProductSetup.DisplayName;
        _tinyMessengerHub.Publish(
            new SetupStartedAnalyticsMessage(_setupParameters.StartType.ToString(), displayInfo, _setupParameters.ProductSetup.DisplayName));

        // Background connecting is paused as soon as setup starts.
        _connectOnLaunchManager.PauseConnectInTheBackground = true;

        await NextComponentAsync();
    }

    public async Task NextComponentAsync(ProductParameter? param = null)
    {
        // this should never happen. Should be reported and fix if happening. This is a failsafe. This happens sometimes when trying to
        // go back on the setup page. Adding a check in the PopViewPageCommand for isSetupActive does not fix the problem. The bug still exists
        // for some unknown reason.
        if (_executionContext == null || _setupParameters == null)
        {
            _logger.Warn($"ExecutionContext ({_executionContext}) or SetupParameters ({_setupParameters}) was null in NextComponentAsync(). This should never happen.");

            // We don't want to navigate back to main step, when we can to show error message.
            if (_executionContext?.CurrentPhase != ProductSetupPhaseTypes.ExitSetup)
            {
                _completionSource?.TrySetResult(false);
                NavigateBackToMainStep();
            }

            CleanUp();

            return;
        }

        try
        {
            if (param != null)
            {
                // The parameter is handed to the executor before the next component's tasks run,
                // so those tasks can use it.
                Executor.AddParameter(param);
            }

            // This only refills the queue, and so advances the phase, when the current phase's
            // components are used up.
            LoadNextPhase();

            if (ComponentQueue.Count > 0)
            {
                _executionContext.CurrentComponent = ComponentQueue.Dequeue();
                // The component is pushed onto the history before it runs, so the back methods
                // treat it as the current step.
                ComponentHistoryQueue.Push(_executionContext.CurrentComponent);

                _logger.Info($"Executing setup component {_executionContext.CurrentComponent.ComponentIdentification}");
                Executor.AddTasks(_executionContext.CurrentComponent.Tasks);

                // In User mode, a phase not marked as part of the user flow sets SkipCurrentPhase.
                // Because the flag is only checked after execution, this component still runs
                // before the phase is abandoned.
                if (_executionContext.Mode == SetupMode.User)
                {
                    var currentPhase = _setupParameters.ProductSetupFlowDefinition.GetPhase(_executionContext.CurrentPhase);
                    _executionContext.SkipCurrentPhase = !currentPhase.IsPartOfUserFlow;
                }

                try
                {
                    await Executor.ExecutePendingTasksAsync(_executionContext, _setupParameters);
                    _executionContext.CurrentComponent.RaiseComponentExecuted();
                }
                catch (ExcutingTaskCancelledException ex)
                {
                    // On cancellation the method returns without advancing, leaving the flow on
                    // the current component.
                    _logger.Info($"Executing task cancelled, ex" + ex.Message);
                    return;
                }
                catch (SetupTaskException e)
                {
                    // Only the error message is recorded. Control falls through to the flag checks
                    // below, so the next step depends on how the context flags were left.
                    ErrorMessage = e.ErrorMessage;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Unknown error when executing setup task (Phase: {_executionContext?.CurrentPhase})");
                    ErrorMessage = GeneralErrorMessageFactory.ConstructGenericFailedMessage();

                    // Any other exception forces the SetupError phase. Clearing the queue makes
                    // LoadNextPhase load that phase on the recursive call.
                    _executionContext.NextPhase = ProductSetupPhaseTypes.SetupError;
                    ComponentQueue.Clear();
                    await NextComponentAsync();
                    return;
                }

                if (_executionContext.IsSetupFinished)
                {
                    _logger.Debug(() => "Setup has finished, cleaning up");

                    // This is rechecked because the awaited execution above gives other calls a
                    // chance to run CleanUp.
                    if (_setupParameters == null)
                    {
                        _logger.Error("No setup parameters, which indicates you are trying to finish the setup twice");
                        return;
                    }

                    var setupTime = DateTime.UtcNow - _setupStartTime;
                    var gotExitStatus = _executionContext.CurrentPhase == ProductSetupPhaseTypes.ExitSetup;
                    _tinyMessengerHub.Publish(new SetupFinishedAnalyticsMessageBase(
                        _setupParameters.ProductInfo,
                        setupTime,
                        gotExitStatus,
                        _setupParameters.StartType.ToString()));

                    // The result is true when the flow finishes in any phase other than ExitSetup,
                    // and false when it finishes through ExitSetup.
                    _completionSource?.TrySetResult(gotExitStatus == false);
                    CleanUp();

                    // When a secondary flow ends, the stashed outer flow becomes active again,
                    // with its context as it was when the secondary flow started.
                    if (_firstSetupParameters != null)
                    {
                        _setupParameters = _firstSetupParameters.SetupParameters;
                        _executionContext = _firstSetupParameters.ExecutionContext;
                        _firstSetupParameters = null;
                    }

                    return;
                }

                // The checks below are exclusive and ordered: skip component, skip phase, failure,
                // abort. Only the first flag that is set is handled per call.
                if (_executionContext.SkipCurrentComponent)
                {
                    _logger.Info("Skipping current component");
                    _executionContext.SkipCurrentComponent = false;
                    await NextComponentAsync();
                    return;
                }

                if (_executionContext.SkipCurrentPhase)
                {
                    _logger.Info("Skipping current phase");
                    _executionContext.SkipCurrentPhase = false;
                    ComponentQueue.Clear();
                    await NextComponentAsync();
                    return;
                }

                if (_executionContext.ExecutionFailed)
                {
                    _logger.Info("Execution failed, going to the error phase");

                    // The normal next phase is kept so the Skip button can resume the flow as if
                    // the failed phase had succeeded.
                    var capturedNextPhase = _executionContext.NextPhase;
                    _executionContext.NextPhase = ProductSetupPhaseTypes.SetupError;

                    // Retry trace: a failure in phase A loads Retry with PreviousPhase A. The
                    // Retry button then sets NextPhase back to A, and LoadNextPhase fast-forwards
                    // A's queue to ComponentToRetryFrom. Both buttons are only wired when
                    // ErrorMessage is set.
                    if (_executionContext.CurrentComponent.Retry)
                    {
                        _executionContext.NextPhase = ProductSetupPhaseTypes.Retry;
                        _executionContext.ComponentToRetryFrom = _executionContext.CurrentComponent.ComponentToRetryFrom;

                        ErrorMessage?.ButtonState.SetupPrimaryButton(
                            ErrorMessage.PrimaryButtonText ?? FeatureResources.GeneralRetry,
                            async () => await GoBackToPreviousPhaseAsync());
                    }

                    if (_executionContext.CurrentComponent.CanSkipPhaseOnFail)
                    {
                        // The Skip action clears the queue and restores the captured phase, so the
                        // phase after the failed one is loaded instead of SetupError or Retry.
                        ErrorMessage?.ButtonState.SetupSecondaryButton(
                            FeatureResources.GeneralSkip,
                            async () =>
                            {
                                ComponentQueue.Clear();
                                _executionContext.NextPhase = capturedNextPhase;
                                await NextComponentAsync();
                                return;
                            });
                    }

                    // The flag is reset before moving on so the next component is not treated as
                    // failed.
                    _executionContext.ExecutionFailed = false;
                    ComponentQueue.Clear();
                    await NextComponentAsync();
                    return;
                }

                if (_executionContext.AbortExecution)
                {
                    _logger.Info("Execution aborted, exiting");
                    _executionContext.NextPhase = ProductSetupPhaseTypes.ExitSetup;
                    _executionContext.AbortExecution = false;
                    ComponentQueue.Clear();
                    await NextComponentAsync();
                    return;
                }
                
                // Without automatic proceeding, the flow stops here until another caller invokes
                // NextComponentAsync.
                Executor.IsAutomaticallyProceeding = _executionContext.CurrentComponent.AutomaticallyProceedToNextComponent;

                if (_executionContext.CurrentComponent.AutomaticallyProceedToNextComponent)
                {
                    await NextComponentAsync();
                }
            }
            else
            {
                // Reached when even LoadNextPhase found no components, for example when the guard
                // inside it returned early.
                var lastComponentString = _executionContext.CurrentComponent?.Name ?? string.Empty;
                _logger.Warn($"Attempted to call NextComponentAsync but no components where in queue. Nothing will happen. The last executed component was {lastComponentString}");
            }
        }
        catch (NullReferenceException exception)
        {
            // Recovery first tries to route to SetupError. If that also hits a null, the flow is
            // ended with false, navigation returns to the main step and the parameters are
            // cleared.
            _logger.Error($"What is null!! {_executionContext} {Executor} {_executionContext.CurrentComponent} {ComponentQueue}, ex={exception.Message}");

            try
            {
                _executionContext.NextPhase = ProductSetupPhaseTypes.SetupError;
                ComponentQueue.Clear();
                await NextComponentAsync();
            }
            catch (NullReferenceException)
            {
                _completionSource?.TrySetResult(false);
                NavigateBackToMainStep();
                CleanUp();
            }
        }
    }

    private void NavigateBackToMainStep()
    {
        // With at least one product, navigation goes to the main tab; with none, it goes to the
        // product setup selector.
        var navigationAction = _productList.Products.Any()
            ? _navigationService.NavigateToMainTabNoHistory
            : (Action)_navigationService.NavigateToNewProductSetupSelector;

        navigationAction();
    }

    public async Task SkipCurrentPhaseAsync()
    {
        ComponentQueue.Clear();

        if (_executionContext != null)
        {
            // CurrentPhase is set to the pending phase, and LoadNextPhase then loads that same
            // phase. Example: in A with next B, CurrentPhase becomes B, then PreviousPhase and
            // CurrentPhase are both B and B's components are queued.
            _executionContext.CurrentPhase = _executionContext.NextPhase;
        }

        await NextComponentAsync();
    }

    public async Task GoBackToPreviousPhaseAsync()
    {
        ComponentQueue.Clear();
        // This throws if no context exists. The Retry button uses this method to return to the
        // phase that failed.
        _executionContext!.NextPhase = _executionContext.PreviousPhase;
        await NextComponentAsync();
    }

    public (bool backSuccessful, int numberOfBacktracksMade) GoBackToPreviousNavigationComponent()
    {
        // At least two non-skipped navigation components must be in the history: the current one
        // at the top and one earlier one to stop at.
        var validToGoBack = ComponentHistoryQueue.Count(x =>
            !x.SkippedNavigationTask &&
            x?.Tasks.Any(task => task is NavigationTask) == true) > 1;

        if (validToGoBack)
        {
            // The top of the stack is the current component, pushed when it was executed.
            var setupComponentToGoBackTo = ComponentHistoryQueue.Pop();
            int numberOfStepsBack = 1;

            List<IProductSetupComponent> allInBetweenComponents = new List<IProductSetupComponent>();

            // Components above the previous navigation component are popped and re-queued in their
            // original order; that navigation component stays on the stack. Example, history top
            // first [C nav, L loading, D, B nav]: the queue becomes D, L, C and then the old
            // queue, and two steps back are returned.
            for (int i = ComponentHistoryQueue.Count(); i > 0; i--)
            {
                var previousComponent = ComponentHistoryQueue.FirstOrDefault();

                if (!previousComponent.SkippedNavigationTask && previousComponent?.Tasks.Any(x => x is NavigationTask) == true)
                {
                    break;
                }

                if (previousComponent?.Tasks.Any(x => x is SetupLoadingTask) == true)
                {
                    numberOfStepsBack++;
                }

                allInBetweenComponents.Insert(0, ComponentHistoryQueue.Pop());
            }

            var componentQueueArray = ComponentQueue.ToArray();
            ComponentQueue.Clear();
            foreach (var component in allInBetweenComponents)
            {
                ComponentQueue.Enqueue(component);
            }

            ComponentQueue.Enqueue(setupComponentToGoBackTo);
            // The components that were already pending keep their order after the re-queued ones.
            ComponentQueue.EnqueueMany(componentQueueArray);

            return (true, numberOfStepsBack);
        }

        return (false, 0);
    }

    public void GoBackToPreviousComponent()
    {
        // A single step back: the last pushed component goes to the front of the queue, ahead of
        // the pending ones.
        if (ComponentHistoryQueue.Any())
        {
            var setupComponentToGoBackTo = ComponentHistoryQueue.Pop();

            var componentQueueArray = ComponentQueue.ToArray();
            ComponentQueue.Clear();
            ComponentQueue.Enqueue(setupComponentToGoBackTo);
            ComponentQueue.EnqueueMany(componentQueueArray);
        }
    }

    public async Task ExitSetupFlowAsync()
    {
        // This throws if no context exists. Clearing the queue forces LoadNextPhase to load
        // ExitSetup next.
        _executionContext!.NextPhase = ProductSetupPhaseTypes.ExitSetup;
        ComponentQueue.Clear();
        await NextComponentAsync();
    }

    public void PrepForTestingSetupPage(SetupParameters setupParameters)
    {
        // Only the parameters are set; no context is created.
        _setupParameters = setupParameters;
    }

    /// <summary>
    /// Awaits until the setup elapsed. The Task has a result of false if no product was
    /// added, otherwise has the result true.
    /// </summary>
    public Task<bool> AwaitCompletionAsync()
    {
        // Cancel any outstanding task before creating a new one
        _completionSource?.TrySetResult(false);
        // Every call returns a fresh task. A previously returned task is completed with false so
        // no awaiter is left waiting.
        _completionSource = new TaskCompletionSource<bool>();

        return _completionSource.Task;
    }

    private void LoadNextPhase()
    {
        // The phase advances only when the queue is fully drained.
        if (ComponentQueue.Count > 0)
        {
            return;
        }

        if (_executionContext == null || _setupParameters == null)
        {
            return;
        }

        _logger.Info($"Moving to next phase in setup. From {_executionContext.CurrentPhase} to {_executionContext.NextPhase}");

        _executionContext.PreviousPhase = _executionContext.CurrentPhase;
        _executionContext.CurrentPhase = _executionContext.NextPhase;
        // The history is cleared on every phase change, so back navigation never crosses into an
        // earlier phase.
        ComponentHistoryQueue.Clear();
        ComponentQueue.EnqueueMany(_setupParameters.ProductSetupFlowDefinition.GetPhase(_executionContext.CurrentPhase).Components);
        // This is the default next phase. Failure, abort and skip handling may overwrite it before
        // the queue drains.
        _executionContext.NextPhase = _setupParameters.ProductSetupFlowDefinition.NextPhase(_executionContext.CurrentPhase);

        // The fast-forward applies only right after the Retry phase, when the retried phase is not
        // followed by ExitSetup or SetupFailed.
        if (_executionContext.PreviousPhase == ProductSetupPhaseTypes.Retry &&
            _executionContext.NextPhase is not ProductSetupPhaseTypes.ExitSetup and not ProductSetupPhaseTypes.SetupFailed &&
            _executionContext.ComponentToRetryFrom != null)
        {
            // Components before the retry target are moved into the history as if already
            // executed. If the target is never found, the loop stops with only the last component
            // left in the queue.
            while (ComponentQueue.Peek().ComponentIdentification != _executionContext.ComponentToRetryFrom.ComponentIdentification)
            {
                if (ComponentQueue.Count == 1)
                {
                    _logger.Error($"Reached end of the component queue while looking to retry from step {_executionContext.ComponentToRetryFrom.ComponentIdentification}");

                    Safe.BreakIfDebugging();
                    break;
                }

                ComponentHistoryQueue.Push(ComponentQueue.Dequeue());
            }

            _executionContext.ComponentToRetryFrom = null;
        }
    }

    private void WentBackInSetup(GoingBackInSetup message)
    {
        GoBackToPreviousComponent();
    }

    private void CleanUp()
    {
        // Only the parameters are cleared. The context, queue and history are left as they are.
        _setupParameters = null;
    }
}
