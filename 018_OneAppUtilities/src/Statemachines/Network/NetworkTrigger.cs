namespace OneApp.Utilities.Statemachines.Network;

/// <summary>
/// Each trigger reports one link, local or cloud, going up or down.
/// </summary>
public enum NetworkTrigger
{
	CloudDisconnected,
	LocalDisconnected,
	LocalConnected,
	CloudConnected
}
