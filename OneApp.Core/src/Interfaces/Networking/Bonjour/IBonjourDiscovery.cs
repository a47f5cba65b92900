using System;
using System.Collections.Generic;

namespace OneApp.Core.Interfaces.Networking.Bonjour
{
    /// <summary>
    /// Keeps the set of products reachable through Bonjour and reports additions, losses and
    /// changes to it.
    /// </summary>
    public interface IBonjourDiscovery
    {
        /// <summary>
        /// Raised when a product becomes reachable; it should then also appear in
        /// AllReachableProducts.
        /// </summary>
        event EventHandler<DiscoveredProductEventArgs> ProductDiscovered;

        /// <summary>
        /// Raised when a product stops being reachable.
        /// </summary>
        event EventHandler<DiscoveredProductEventArgs> ProductLost;

        /// <summary>
        /// Raised when a reachable product's published details change.
        /// </summary>
        event EventHandler<DiscoveredProductEventArgs> ProductChanged;

        /// <summary>
        /// Products reachable at the moment, which can be empty while discovery is inactive.
        /// </summary>
        public IList<IDiscoveredProduct> AllReachableProducts { get; }

        /// <summary>
        /// True between Start and Stop.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Initiate the bonjour discovery
        /// </summary>
        void Start();

        /// <summary>
        /// End the bonjour discovery
        /// </summary>
        void Stop();

        /// <summary>
        /// Stops and than starts the bonjour discovery.
        /// Used for devices need time to wake up to discover
        /// </summary>
        void RestartForDiscovery();
    }
}
