namespace OneApp.Core.Models.Product;

/// <summary>
/// Cloud connection states a product can report. Unknown is 0 and so is the default.
/// </summary>
public enum CloudConnectionStatus
{
	Unknown,
	NotSupported,
	NotConfigured,
	CloudConnected,
	ConnectedToOtherCloud,
	ConfiguredButNotConnected,
	ConfiguredButUnknown,
	Connecting,
	ConnectionError,
	Disconnected,
	IncorrectConfiguration,
	NotConnected,
	NotYetSetup,
	ValidConfiguration,
	ValidConfigurationNoStreamingRights,
	/// <summary>
	/// Alias of CloudConnected, so both hold the value 3.
	/// </summary>
	Connected = CloudConnected
}
