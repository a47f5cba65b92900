/*
 * Contract for asynchronously turning an IP address string into a discovered product.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Networking.Bonjour;

namespace OneApp.Mozart;

public interface IMozartProductByIpResolver
{
    Task<IDiscoveredProduct> ResolveProductByIpAsync(string ipAddress);
}
