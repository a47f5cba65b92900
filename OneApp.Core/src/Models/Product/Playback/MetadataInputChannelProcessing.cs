namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// Input channel processing modes reported in playback metadata.
/// </summary>
public enum MetadataInputChannelProcessing
{
	DolbySurround,
	DolbyAtmos,
	Atmos,
	Upmix
}
