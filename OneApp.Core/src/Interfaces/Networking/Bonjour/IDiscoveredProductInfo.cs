/*
 * Pairs a discovered product with its Bonjour service type and a settable last-seen time.
 */
using System;

namespace OneApp.Core.Interfaces.Networking.Bonjour
{
    public interface IDiscoveredProductInfo
    {
        IDiscoveredProduct DiscoveredProduct { get; }

        BonjourServiceType ServiceType { get; }

        DateTime LastSeen { get; set; }
    }
}
