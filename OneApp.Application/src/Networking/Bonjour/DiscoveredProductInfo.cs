/*
 * Pairs a discovered product with the Bonjour service type it came from. LastSeen is stamped with
 * the UTC creation time and is settable, so holders can refresh it.
 */
using System;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Networking.Bonjour;

public class DiscoveredProductInfo : IDiscoveredProductInfo
{
    public DiscoveredProductInfo(IDiscoveredProduct discoveredProduct, BonjourServiceType serviceType)
    {
        DiscoveredProduct = discoveredProduct;
        ServiceType = serviceType;
        LastSeen = DateTime.UtcNow;
    }

    public IDiscoveredProduct DiscoveredProduct { get; }
    
    public BonjourServiceType ServiceType { get; }
    
    public DateTime LastSeen { get; set; }
}
