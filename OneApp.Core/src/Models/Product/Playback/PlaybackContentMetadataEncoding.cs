namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// Encodings of the content being played. Unknown is last, so the default value is Pcm.
/// </summary>
public enum PlaybackContentMetadataEncoding
{
	Pcm,
	Wav,
	Mp3,
	Oggvorbis,
	Aac,
	Flac,
	Sbc,
	Alac,
	Opus,
	DolbyDigital,
	DolbyDigitalPlus,
	DolbyTrueHD,
	Unknown
}
