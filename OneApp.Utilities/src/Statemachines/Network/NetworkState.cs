namespace OneApp.Utilities.Statemachines.Network;

/// <summary>
/// Local and cloud reachability are tracked separately. Connected means both are up, and Unknown is
/// the state before anything is known.
/// </summary>
public enum NetworkState
{
	NoConnection,
	LocalOnly,
	CloudOnly,
	Connected,
	Unknown,
	// The network service names the same states after what the phone has.
	Offline = NoConnection,
	ConnectedNoInet = LocalOnly,
	ConnectedWithInet = CloudOnly,
	ConnectedToCloudRemote = Connected
}
