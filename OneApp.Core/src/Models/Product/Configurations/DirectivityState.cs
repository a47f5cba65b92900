namespace OneApp.Core.Models.Product.Configurations;

/// <summary>
/// The state of the directivity setting of speaker
/// </summary>
public enum DirectivityState
{
	/// <summary>
	/// Unknown is 0, so an unset state reads as Unknown. Front through Standalone follow as 1 to 7
	/// in declaration order.
	/// </summary>
	Unknown,
	/// <summary>
	/// Stereo left = direct or stereo = mono
	/// </summary>
	Front,
	/// <summary>
	/// Stereo left = right narrow
	/// </summary>
	Left,
	/// <summary>
	/// Stereo left = wide
	/// </summary>
	Right,
	/// <summary>
	/// 2 x directed speakers makes stereo center
	/// </summary>
	Omni,
	/// <summary>
	/// A synthesized wide directivity
	/// </summary>
	Wide,
	/// <summary>
	/// A synthesized narrow directivity
	/// </summary>
	Narrow,
	/// <summary>
	/// When direct and wide have been enabled our speakers are capable of re-generating stereo in a room
	/// due to the opposing lobes in direct to wide
	/// </summary>
	Standalone,
	NoValue,
	None,
	Off,
	Normal,
	Direct,
	Rear,
	Room,
	Stereo,
	Static,
	Dynamic,
	World,
	Everything
}
