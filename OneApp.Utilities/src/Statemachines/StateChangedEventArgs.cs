namespace OneApp.Utilities.Statemachines;

/// <summary>
/// A state change: the state left and the state reached.
/// </summary>
/// <typeparam name="TState">State</typeparam>
public class StateChangedEventArgs<TState> : EventArgs
{
    public StateChangedEventArgs(TState from, TState to)
    {
        From = from;
        To = to;
    }

    public TState From { get; }

    public TState To { get; }
}
