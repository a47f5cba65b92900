namespace OneApp.Core.Models.Product.Sound;

/// <summary>
/// Audio quality or codec choices for a connection.
/// </summary>
public enum AudioQualityEnum
{
	Pcm,
	Lc3Plus,
	Basic,
	Default,
	Lc3,
	Uncompressed
}
