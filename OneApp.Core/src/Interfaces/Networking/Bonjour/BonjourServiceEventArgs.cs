using System;

namespace OneApp.Core.Interfaces.Networking.Bonjour;

/// <summary>
/// Carries a Bonjour service that was found or lost.
/// </summary>
public class BonjourServiceEventArgs : EventArgs
{
    public BonjourServiceEventArgs(IBonjourService data)
    {
        Data = data;
    }

    public IBonjourService Data { get; }
}
