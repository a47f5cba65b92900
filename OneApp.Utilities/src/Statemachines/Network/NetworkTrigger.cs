namespace OneApp.Utilities.Statemachines.Network;

/// <summary>
/// Each trigger reports one link, local or cloud, going up or down.
/// </summary>
public enum NetworkTrigger
{
	CloudDisconnected,
	LocalDisconnected,
	LocalConnected,
	CloudConnected,
	// The network service's names: without Wi-Fi (or any link) the local side counts as lost.
	DeviceConnectedToWifi = LocalConnected,
	WanConnectivityLost = LocalDisconnected,
	PhysicalConnectivityLost = LocalDisconnected,
	CloudConfirmed = CloudConnected
}
