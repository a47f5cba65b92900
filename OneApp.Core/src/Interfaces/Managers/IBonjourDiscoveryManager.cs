/*
 * Declares product discovery on the local network: events when a product is found or lost, the
 * products found so far, calls to start in the background, resume or restart discovery, and an
 * async reachability check for one product. Both events are nullable, so code raising them must
 * allow for no subscribers.
 */
using OneApp.Core.Interfaces.Networking.Bonjour;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IBonjourDiscoveryManager
    {
        event EventHandler<DiscoveredProductEventArgs>? ProductLost;
        event EventHandler<DiscoveredProductEventArgs>? ProductDiscovered;

        IEnumerable<IDiscoveredProduct> DiscoveredProducts { get; }

        void Resume();
        void StartInBackground();
        /// <summary>
        /// Takes a CancellationToken, so the caller can cancel a restart.
        /// </summary>
        Task RestartForDiscoveryAsync(CancellationToken token);
        Task<bool> IsReachableOnNetworkAsync(IDiscoveredProduct product);
    }
}
