using System;

namespace OneApp.Core.Events;

/// <summary>
/// Raised when the app moves between background and foreground.
/// </summary>
public class ApplicationEventArgs : EventArgs
{
    public ApplicationEventArgs(bool isInBackground)
    {
        IsInBackground = isInBackground;
    }

    public bool IsInBackground { get; }
}
