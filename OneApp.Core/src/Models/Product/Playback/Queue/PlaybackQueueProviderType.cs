namespace OneApp.Core.Models.Product.Playback.Queue;

/// <summary>
/// The providers that can supply a playback queue.
/// </summary>
public enum PlaybackQueueProviderType
{
	Uri,
	Dlna,
	Radio,
	Deezer,
	RalvinexCloud,
	Tidal
}
