using Stateless;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Utilities.Statemachines;

/// <summary>
/// Extended statemachine provides few methods to help with the implemenentation of statemachines
/// It also provides few additional features and logging of statemachine state changes
/// <see cref="FireAsync"/>
/// <see cref="GuardedFireAsync"/>
/// </summary>
/// <typeparam name="TState"></typeparam>
/// <typeparam name="TTrigger"></typeparam>
public partial class ExtendedStateMachine<TState, TTrigger> : StateMachine<TState, TTrigger>
{
    private const int StateHistoryCapacity = 10;

    /// <summary>
    /// One logger is shared by all instances of the same generic type; _name tells the machines
    /// apart in the log.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ExtendedStateMachine<TState, TTrigger>));
    private readonly string _name;
    /// <summary>
    /// Capacity is only the initial size and does not limit growth; the bound has to be kept
    /// wherever entries are added.
    /// </summary>
    private readonly Queue<string> _stateHistory = new(StateHistoryCapacity);
    /// <summary>
    /// Serializes Fire calls from async callers so that transitions do not interleave.
    /// </summary>
    private readonly AsyncLock _fireLock = new AsyncLock();

    /// <summary>
    /// Set or get whether or not the statemachine should log invalid trigger attempts
    /// </summary>
    public bool LogInvalidTransitions { get; set; } = true;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">The name of the statemachine</param>
    /// <param name="stateAccessor">Function for reading the state</param>
    /// <param name="stateMutator">Action for setting the state</param>
    public ExtendedStateMachine(string name, Func<TState> stateAccessor, Action<TState> stateMutator) : base(stateAccessor, stateMutator)
    {
        _name = name;
        // The handlers are registered in the constructor, so every instance logs its transitions
        // and unhandled triggers.
        OnTransitioned(OnTransition);
        OnUnhandledTrigger(OnUnhandledTrigger);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">The name of the statemachine</param>
    /// <param name="initialState">The first state of the statemachine</param>
    public ExtendedStateMachine(string name, TState initialState) : base(initialState)
    {
        _name = name;
        OnTransitioned(OnTransition);
        OnUnhandledTrigger(OnUnhandledTrigger);
    }

    /// <summary>
    /// Asynchronous version of the fire method.
    /// Fires a trigger and ensures that the transition takes place on the calling thread
    /// </summary>
    /// <param name="trigger">The statemachine trigger that should be fired</param>
    public async Task LockedFireAsync(TTrigger trigger)
    {
        // A null trigger is ignored silently instead of being passed to Fire.
        if (trigger == null)
        {
            return;
        }

        using (await _fireLock.LockAsync())
        {
            Fire(trigger);
        }
    }

    /// <summary>
    /// Checks if the trigger is valid for the current state
    /// If it is, it waits for the statemachine to be available for fire and fires the trigger
    /// </summary>
    /// <param name="trigger">The trigger to fire</param>
    public async Task GuardedFireAsync(TTrigger trigger)
    {
        // CanFire is checked outside the lock, so the state can change before Fire runs; Fire can
        // then still reject the trigger.
        if (CanFire(trigger))
        {
            using (await _fireLock.LockAsync())
            {
                Fire(trigger);
            }
        }
        else if (LogInvalidTransitions)
        {
            // The message is built inside a lambda, so it is only formatted when it is actually
            // logged.
            _logger.Debug(() => $"{_name} Invalid statetransition: {State} ({trigger})");
        }
    }

    /// <summary>
    /// Checks if the trigger is valid for the current state
    /// If it is, it waits for the statemachine to be available for fire and fires the trigger
    /// </summary>
    /// <typeparam name="TParam">The parameter type of the trigger</typeparam>
    /// <param name="triggerWithParameters">The trigger to fire</param>
    /// <param name="parameter">The parameter to add to the trigger</param>
    public async Task GuardedFireAsync<TParam>(TriggerWithParameters<TParam> triggerWithParameters, TParam parameter)
    {
        if (CanFire(triggerWithParameters.Trigger))
        {
            using (await _fireLock.LockAsync())
            {
                Fire(triggerWithParameters, parameter);
            }
        }
        else if (LogInvalidTransitions)
        {
            _logger.Debug(() => $"{_name} Invalid statetransition: {State} ({triggerWithParameters.Trigger})");
        }
    }

    /// <summary>
    /// Gets the statemachines state history
    /// </summary>
    /// <returns>Collection of the latest states the statemachine has been through</returns>
    public IEnumerable<string> GetHistory()
    {
        // Returns a copy so that callers can enumerate it while the history changes.
        return _stateHistory.ToArray();
    }

    /// <summary>
    /// Replaces the library's default of throwing on an unhandled trigger: the trigger is ignored
    /// and, if enabled, logged.
    /// </summary>
    private void OnUnhandledTrigger(TState state, TTrigger trigger)
    {
        if (LogInvalidTransitions)
        {
            _logger.Debug(() => $"{_name} Unhandled trigger [{trigger}] from state[{state}]");
        }
    }
}
