namespace OneApp.Core.Models.Product.Preset;

public enum PresetSource
{
	Unknown,
	NetRadio,
	AirPlay,
	Alexa,
	/// <summary>
	/// Bluetooth is 4 here but 5 in SourceType, so values don't match across the two.
	/// </summary>
	Bluetooth,
	ChromeCast,
	Deezer,
	Flow,
	Dlna,
	Generator,
	LineIn,
	Spdif,
	Spotify,
	Tv,
	UriStreamer,
	Wpl,
	Local,
	Standby,
	Tidal,
	Pl,
	UsbIn,
	QPlay,
	DranoLor,
	ClassicAdapter
}
