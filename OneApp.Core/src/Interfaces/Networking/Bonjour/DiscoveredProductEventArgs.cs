using System;

namespace OneApp.Core.Interfaces.Networking.Bonjour;

/// <summary>
/// Carries a product that was discovered, changed or lost.
/// </summary>
public class DiscoveredProductEventArgs : EventArgs
{
    public DiscoveredProductEventArgs(IDiscoveredProduct data)
    {
        Data = data;
    }

    public IDiscoveredProduct Data { get; }
}
