using System;

namespace OneApp.Core.Interfaces.Networking.Bonjour
{
    /// <summary>
    /// Members after the first take implicit values 1, 2 and 3, so inserting a member shifts every
    /// later value.
    /// </summary>
    public enum BonjourServiceTypeEnum
    {
        BelsaBex = 0,
        RalvinexSettings,
        Mozart,
        Zenith
    }

    /// <summary>
    /// Worker class for the Bonjour discovery library.
    /// </summary>
    public interface IBonjourAdapter
    {
        // These are declared like C# events, but they must each be wired up
        // manually to the actual IBonjourService instances generated from the
        // Bonjour library.
        event EventHandler<BonjourServiceEventArgs> ServiceFound;
        /// <summary>
        /// Raised with the product info parsed from a found service, unlike ServiceFound, which
        /// carries the raw service.
        /// </summary>
        event EventHandler<DiscoveredProductInfoEventArgs> ProductFound;
        /// <summary>
        /// Raised when an already found product republishes changed details.
        /// </summary>
        event EventHandler<DiscoveredProductInfoEventArgs> ProductChanged;
        /// <summary>
        /// Mirrors ServiceFound and carries the service that disappeared.
        /// </summary>
        event EventHandler<BonjourServiceEventArgs> ServiceLost;

        /// <summary>
        /// Initialize the search instance for the specified BonjourServiceType
        /// </summary>
        /// <param name="serviceType">BonjourServiceType object to search for</param>
        /// <returns> The instance of the BonjourAdapter object.</returns>
        IBonjourAdapter Initialize(BonjourServiceType serviceType);

        /// <summary>
        /// Creates new instance of the bonjour adapter with the same service type
        /// </summary>
        /// <returns> The new instance of IBonjourAdapter</returns>
        IBonjourAdapter CreateNewInstance();

        /// <summary>
        /// Begin the bonjour discovery
        /// </summary>
        void StartDiscovery();

        /// <summary>
        /// End the bonjour discovery
        /// </summary>
        void StopDiscovery();
    }
}
