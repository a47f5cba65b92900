namespace OneApp.Core.Models.Product.Configurations;

public enum RoomCompensationType
{
	/// <summary>
	/// NotSupported is 0, so an unset value reads as NotSupported.
	/// </summary>
	NotSupported,
	Supported,
	/// <summary>
	/// Current product type support it. Looking the activation state now should show Ok result.
	/// Only possible if we know the product support and the state can be retrieved
	/// </summary>
	NotInSetup,
	None,
	Once,

	// The names the sound settings page offers the room compensation row by: the two kinds of support.
	FullSetup = Supported,
	IndividualSpeaker = NotInSetup
}
