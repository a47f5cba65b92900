/*
 * Playback commands Pause, Play, Prev and Next, numbered 0 to 3.
 */
namespace OneApp.Play.Models.Commands;

public enum BlePlayCommand
{
    Pause,
    Play,
    Prev,
    Next,
}
