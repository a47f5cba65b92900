namespace OneApp.Core.Models.Product.Network;

/// <summary>
/// Network interface states. Available aliases Inactive.
/// </summary>
public enum NetworkInterfaceStatus
{
	Unknown,
	Inactive,
	Connected,
	Disconnected,
	Absent,
	Available = Inactive
}
