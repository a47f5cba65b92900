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
	FullSetup,
	IndividualSpeaker,
	None,
	Once
}
