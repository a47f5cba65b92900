using OneApp.Core.Events;
using Stateless;
using OneApp.Utilities.Timers;

namespace OneApp.Utilities.Statemachines;

/// <summary>
/// Extention of the ExtendedStateMachine, providing state timeout functionality.
/// If a trigger invokes the same state without changing it, the timer is reset
/// </summary>
/// <typeparam name="TState">State</typeparam>
/// <typeparam name="TTrigger">Trigger</typeparam>
public class StateMachineWithTimeout<TState, TTrigger>
    : ExtendedStateMachine<TState, TTrigger>
{
    private readonly TimeSpan _delay;
    private OneShotTimer? _timer;
    private TState _sourceState;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">Name of the statemachine</param>
    /// <param name="initialState">The initial state of the statemachine</param>
    /// <param name="delay">State change timeout delay for StateStable event.</param>
    public StateMachineWithTimeout(string name, TState initialState, TimeSpan delay)
        : base(name, initialState)
    {
        _delay = delay;
        _sourceState = initialState;
        // Starts the timer for the initial state, so OnStateStable also fires when no transition
        // ever happens.
        _timer = new OneShotTimer(OnStateTimeout, null, (int)_delay.TotalMilliseconds);
        // Registered after the base handlers, so the transition is logged before the timer is
        // reset.
        OnTransitioned(SetupTimer);
    }

    /// <summary>
    /// Whether the statemachine has stayed in its current state for the delay
    /// </summary>
    public bool StableState { get; set; }

    /// <summary>
    /// Occurs when the statemachine has been in the same state for the amount of time specified in the delay variable
    /// </summary>
    public event EventHandler<StateChangedEventArgs<TState>>? OnStateStable;

    public event EventHandler<bool>? StateStabilityChanged;

    /// <summary>
    /// Guarded fire that marks the resulting state as stable right away
    /// </summary>
    /// <param name="trigger">The statemachine trigger that should be fired</param>
    public async Task StableGuardedFireAsync(TTrigger trigger)
    {
        // Checked here as well, so a rejected trigger does not mark the state as stable.
        if (CanFire(trigger))
        {
            await GuardedFireAsync(trigger);
            // Raises stability at once instead of waiting for the delay; the timer started by the
            // transition is still running and can raise it again.
            OnStateTimeout(null);
        }
    }

    private void SetupTimer(StateMachine<TState, TTrigger>.Transition transition)
    {
        // Every transition, including one back into the same state, marks the machine as unstable
        // again and restarts the full delay.
        StableState = false;
        StateStabilityChanged?.Invoke(this, StableState);
        _timer?.Dispose();
        // Records the state left behind, so the stable event reports both the previous state and
        // the one that settled.
        _sourceState = transition.Source;
        _timer = new OneShotTimer(OnStateTimeout, null, (int)_delay.TotalMilliseconds);
    }

    /// <summary>
    /// Runs on the timer's thread, not the thread that fired the trigger, so handlers must not
    /// assume the UI thread.
    /// </summary>
    private void OnStateTimeout(object? timerState)
    {
        StableState = true;
        StateStabilityChanged?.Invoke(this, StableState);
        OnStateStable?.Invoke(this, new StateChangedEventArgs<TState>(_sourceState, State));
    }
}
