namespace OneApp.Core.Models.Product.Output;

/// <summary>
/// Output states covering discovery, deletion and speaker firmware updates.
/// </summary>
public enum WisaOutState
{
	Idle,
	Discovering,
	Deleting,
	UpdatingSpeakerFirmware,
	Discovered,
	DiscoveryIsCompleted,
	Unreachable
}
