namespace OneApp.Core.Models.Product.Shape;

/// <summary>
/// The kinds of tile in a Shape setup. Unknown is the default.
/// </summary>
public enum ShapeTileType
{
	Unknown,
	Amplifier,
	Speaker,
	Damper,
	Loudspeaker
}
