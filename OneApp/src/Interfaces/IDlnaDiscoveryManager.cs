using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Sources.Dlna.Models;

namespace OneApp.Interfaces;

/// <summary>
/// Tracks DLNA servers found on the network and raises events as servers appear or are removed.
/// </summary>
public interface IDlnaDiscoveryManager
{
    /// <summary>
    /// Raised once a new, MediaRenderer-compatible DLNA Server has been discovered.
    /// </summary>
    event EventHandler<DlnaServer> DlnaServerDiscovered;

    /// <summary>
    /// Raised once a DLNA Server has been removed, either here or remotely.
    /// </summary>
    event EventHandler<DlnaServer> DlnaServerRemoved;

    /// <summary>
    /// Raised once discovery state changes (start/stop).
    /// </summary>
    event EventHandler IsDiscoveringChanged;

    /// <summary>
    /// The currently-known DLNA servers.
    /// </summary>
    IEnumerable<DlnaServer> DiscoveredDlnaServers { get; }

    /// <summary>
    /// Whether or not this manager is currently discovering.
    /// </summary>
    bool IsDiscovering { get; set; }

    /// <summary>
    /// Starts the device discovery to track available media servers.
    /// New or updated DLNA servers can be retrieved after discovery process ended by accessing <see cref="DiscoveredDlnaServers"/>.
    /// </summary>
    /// <param name="discoveryTimeout">Specifies the discovery span.</param>
    Task StartDiscoveryAsync(TimeSpan discoveryTimeout);

    /// <summary>
    /// Stops the device discovery.
    /// </summary>
    Task StopDiscoveryAsync();

    /// <summary>
    /// Clears the discovery state held by this manager.
    /// </summary>
    void Clear();
}
