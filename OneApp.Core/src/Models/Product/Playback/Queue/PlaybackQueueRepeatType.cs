namespace OneApp.Core.Models.Product.Playback.Queue;

/// <summary>
/// Repeat modes for a playback queue. All is 0, so it is the default.
/// </summary>
public enum PlaybackQueueRepeatType
{
	All,
	Track,
	None
}
