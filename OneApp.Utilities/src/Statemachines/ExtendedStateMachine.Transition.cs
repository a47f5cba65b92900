using Stateless;

namespace OneApp.Utilities.Statemachines;

public partial class ExtendedStateMachine<TState, TTrigger>
{
    /// <summary>
    /// Logs each transition and keeps it in the history, dropping the oldest entry beyond
    /// StateHistoryCapacity.
    /// </summary>
    private void OnTransition(StateMachine<TState, TTrigger>.Transition transition)
    {
        var entry = $"{transition.Source} -> {transition.Destination} ({transition.Trigger})";
        lock (_stateHistory)
        {
            _stateHistory.Enqueue(entry);
            while (_stateHistory.Count > StateHistoryCapacity)
            {
                _stateHistory.Dequeue();
            }
        }

        _logger.Debug(() => $"{_name} {entry}");
    }
}
