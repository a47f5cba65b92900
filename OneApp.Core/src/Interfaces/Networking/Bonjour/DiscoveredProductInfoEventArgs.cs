using System;

namespace OneApp.Core.Interfaces.Networking.Bonjour;

/// <summary>
/// Carries the product info parsed from a found Bonjour service.
/// </summary>
public class DiscoveredProductInfoEventArgs : EventArgs
{
    public DiscoveredProductInfoEventArgs(IDiscoveredProductInfo data)
    {
        Data = data;
    }

    public IDiscoveredProductInfo Data { get; }
}
