/*
 * Idle aliases Stopped (0), and None is set to 6, one past Failed.
 */
namespace OneApp.Core.Models.States;

public enum MediaPlayerState
{
    Stopped,
    Loading,
    Buffering,
    Playing,
    Paused,
    Failed,
    Idle = Stopped,
    None = 6
}
