using OneApp.Core.Models.States;
using System;

namespace OneApp.Core.Events;

/// <summary>
/// Raised when the radio player's play state changes.
/// </summary>
public class PlayStateChangedEventArgs : EventArgs
{
    public PlayStateChangedEventArgs(MediaPlayerState state)
    {
        State = state;
    }

    public MediaPlayerState State { get; }
}
