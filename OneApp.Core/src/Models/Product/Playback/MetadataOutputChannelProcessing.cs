namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// Output channel processing modes reported in playback metadata. Unknown is the default.
/// </summary>
public enum MetadataOutputChannelProcessing
{
	Unknown,
	Direct,
	Downmix,
	TrueImage,
	DolbyMode
}
