namespace OneApp.Core.Models.Product.Playback.Queue;

/// <summary>
/// Whether a playback queue holds a single track or a playlist.
/// </summary>
public enum PlaybackQueueType
{
	Track,
	Playlist
}
