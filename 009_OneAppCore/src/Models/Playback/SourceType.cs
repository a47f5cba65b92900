namespace OneApp.Core.Models.Playback;

/// <summary>
/// None is 0 and Tidal is 33; TidalConnect is a separate value, 29.
/// </summary>
public enum SourceType
{
	None,
	Music,
	Deezer,
	DeezerDlna,
	TuneIn,
	Bluetooth,
	LineIn,
	Spotify,
	Other,
	Gc4A,
	Airplay,
	QPlay,
	Tv,
	Optical,
	Hdmi,
	Radio,
	Cd,
	AMem,
	AAux,
	NetRadio,
	DvbRadio,
	Sat,
	Wpl,
	Pl,
	RalvinexRadio,
	UriStream,
	Generator,
	Dlna,
	LocalMusic,
	TidalConnect,
	USB,
	Dongle,
	Xbox,
	Tidal
}
