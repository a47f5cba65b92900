namespace OneApp.Core.Models.Product.Powerlink;

/// <summary>
/// Channel choices. Stereo_L and Stereo_R alias Left and Right.
/// </summary>
public enum PowerLinkSettingsChannelSelect
{
	Stereo,
	Left,
	Right,
	Unknown,
	Mono,
	Stereo_L = Left,
	Stereo_R = Right
}
