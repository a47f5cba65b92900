/*
 * Builds the network state machine, which starts in Unknown and tracks whether the local link, the
 * cloud link, both or neither are up, as connect and disconnect triggers arrive. Once the machine
 * has stayed in one state for the delay, it raises OnStateStable.
 */
namespace OneApp.Utilities.Statemachines.Network;

/// <summary>
/// Statemachine that handles the network state of the app
/// </summary>
public static class NetworkStateMachine
{
    /// <summary>
    /// In seconds: for example, 5 becomes TimeSpan.FromSeconds(5), the stable-state timeout.
    /// </summary>
    private const int NetworkServiceStatemachineDelay = 5;

    /// <summary>
    /// Creates configures and returns a network statemachine
    /// </summary>
    public static StateMachineWithTimeout<NetworkState, NetworkTrigger> Create()
    {
        var sm = new StateMachineWithTimeout<NetworkState, NetworkTrigger>("NetworkStateMachine", NetworkState.Unknown, TimeSpan.FromSeconds(NetworkServiceStatemachineDelay));

        // From Unknown, a cloud disconnect or a local disconnect
        // means no connection.
        sm.Configure(NetworkState.Unknown)
            .Permit(NetworkTrigger.CloudDisconnected, NetworkState.NoConnection)
            .Permit(NetworkTrigger.LocalDisconnected, NetworkState.NoConnection)
            .Permit(NetworkTrigger.LocalConnected, NetworkState.LocalOnly)
            .Permit(NetworkTrigger.CloudConnected, NetworkState.CloudOnly);
        sm.Configure(NetworkState.NoConnection)
            .Permit(NetworkTrigger.LocalConnected, NetworkState.LocalOnly)
            .Permit(NetworkTrigger.CloudConnected, NetworkState.CloudOnly);
        // Ignored triggers count as handled, so a repeated CloudConnected or LocalDisconnected
        // leaves the state as it is and never reaches the unhandled-trigger log.
        sm.Configure(NetworkState.CloudOnly)
            .Permit(NetworkTrigger.CloudDisconnected, NetworkState.LocalOnly)
            .Permit(NetworkTrigger.LocalConnected, NetworkState.Connected)
            .Ignore(NetworkTrigger.CloudConnected)
            .Ignore(NetworkTrigger.LocalDisconnected);
        // With no rule here, CloudDisconnected or a repeated LocalConnected goes to the
        // unhandled-trigger handler, which only logs it.
        sm.Configure(NetworkState.LocalOnly)
            .Permit(NetworkTrigger.LocalDisconnected, NetworkState.NoConnection)
            .Permit(NetworkTrigger.CloudConnected, NetworkState.Connected);
        sm.Configure(NetworkState.Connected)
            .Permit(NetworkTrigger.LocalDisconnected, NetworkState.CloudOnly)
            .Permit(NetworkTrigger.CloudDisconnected, NetworkState.LocalOnly);

        return sm;
    }
}
