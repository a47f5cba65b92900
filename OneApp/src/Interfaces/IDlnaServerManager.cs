using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Models.Interfaces;
using OneApp.Sources.Shared.Models.Media;
using OneApp.ViewModels.Media.HomeMedia;

namespace OneApp.Interfaces;

/// <summary>
/// Manager for known and discovered DLNA servers.
/// </summary>
public interface IDlnaServerManager
{
    /// <summary>
    /// Trigger to cause the loading and population of all sections by calling their individual discovery mechanisms.
    /// </summary>
    /// <param name="skipCache">Set true to force refresh</param>
    public void LoadServers(bool skipCache);

    /// <summary>
    /// Returns all servers ordered by IP address, with digital Powerlinks first.
    /// </summary>
    Task<IEnumerable<IDlnaServer>> GetAllServersAsync();

    /// <summary>
    /// Adds a server to available list
    /// </summary>
    /// <param name="server">DlnaServer</param>
    /// <returns>true if added successfully, false otherwise</returns>
    Task<bool> AddDlnaServerAsync(DlnaServer server);

    /// <summary>
    /// Removes a server from available list
    /// </summary>
    /// <param name="server">DlnaServer</param>
    /// <returns>true if removed successfully, false otherwise</returns>
    Task<bool> RemoveDlnaServerAsync(IDlnaServer server);

    /// <summary>
    /// Gets a list of the current dlna servers.
    /// </summary>
    IList<MediaListData<DlnaViewModel>> DlnaServerMediaLists { get; }

    /// <summary>
    /// Triggered when the DLNA server list is updated
    /// </summary>
    event EventHandler DlnaServersUpdated;

    /// <summary>
    /// Triggeres when the DLNA server PINs are updated
    /// </summary>
    event EventHandler DlnaServerPinsUpdated;

    /// <summary>
    /// Wipe cache data.
    /// </summary>
    void ClearCaches();

    /// <summary>
    /// Prepares the server caches; ClearCaches wipes them again.
    /// </summary>
    Task InitializeCachesAsync();

    /// <summary>
    /// Servers already known to the manager, as opposed to those found by the current discovery.
    /// </summary>
    List<IDlnaServer> KnownDlnaServers{ get; }
}
