namespace OneApp.Core.Models.Product.Sound;

/// <summary>
/// Compression levels, including a night mode. Max aliases Maximum.
/// </summary>
public enum SoundFeatureCompression
{
	Off,
	Medium,
	Maximum,
	Night,
	Max = Maximum
}
