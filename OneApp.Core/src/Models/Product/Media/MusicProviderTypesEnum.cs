namespace OneApp.Core.Models.Product.Media;

/// <summary>
/// Music service providers. DeezerTracks is set to 5, so Dlna counts on from it as 6.
/// </summary>
public enum MusicProviderTypesEnum
{
	Unknown,
	TIDAL,
	Deezer,
	HomeMedia,
	Spotify,
	Tidal = TIDAL,
	DeezerTracks = 5,
	Dlna,
	Local,
	None,
	Syrotec,
	TidalDratedex,
	tidal = Tidal
}
