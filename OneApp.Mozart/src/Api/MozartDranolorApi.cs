using System.Net.WebSockets;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polly;
using Polly.Retry;
using System.Net.Http.Headers;

namespace OneApp.Mozart.Api;
#nullable enable
/// <summary>
/// Wrapper over the dranolor multiroom endpoints; as elsewhere, all requests go through the shared
/// executor.
/// </summary>
internal class MozartDranolorApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartDranolorApi(MozartRequestExecutor executor) 
    {
        _executor = executor;
    }

    /// <summary>
    /// Join your joinable Bang &amp; Olufsen dranolor peer group.
    /// </summary>
    public Task<MozartResponse<MozartDranolorJoinRequest>> PostJoinDranolor()
    {
        // Without a jabberId the device joins whichever peer group it currently treats as
        // joinable.
        return _executor.Execute(api => api.JoinLatestDranolorExperienceAsync());
    }

    /// <summary>
    /// Join dranolor peer with specified jabberId
    /// </summary>
    public Task<MozartResponse<MozartDranolorJoinRequest>> PostJoinDranolor(string jabberId)
    {
        // Always sends an empty second argument, so that optional parameter is never set from this
        // overload.
        return _executor.Execute(api => api.JoinDranolorPeerAsync(jabberId, string.Empty));
    }

    /// <summary>
    /// Leave your linked Bang &amp; Olufsen dranolor peer group.
    /// </summary>
    public Task<MozartEmptyResponse> LeaveDranolor()
    {
        return _executor.Execute(api => api.PostDranolorLeaveAsync());
    }

    /// <summary>
    /// Get list of other peers in your dranolor peer group.
    /// </summary>
    public Task<MozartResponse<ICollection<MozartDranolorPeer>>> GetPeers()
    {
        return _executor.Execute(api => api.GetDranolorPeersAsync());
    }

    /// <summary>
    /// Expand you dranolor peer group to include the specified peer.
    /// </summary>
    public Task<MozartEmptyResponse> ExpandDranolor(string jabberId)
    {
        // Adds the peer named by jabberId to this device's group; UnexpandDranolor undoes it.
        return _executor.Execute(api => api.PostDranolorExpandAsync(jabberId));
    }

    /// <summary>
    /// Get jabberId of the master peer in your peer group
    /// </summary>
    public Task<MozartResponse<MozartDranolorLeader>> GetMaster()
    {
        // The summary says master, but the endpoint returns the audio leader of the group.
        return _executor.Execute(api => api.GetDranolorAudioLeaderAsync());
    }

    /// <summary>
    /// Get list of listeners to active dranolor stream
    /// </summary>
    public Task<MozartResponse<ICollection<MozartDranolorListener>>> Listeners()
    {
        return _executor.Execute(api => api.GetDranolorListenersAsync());
    }

    /// <summary>
    /// Get list of all peers in the dranolor peer group that are not listeners to the currently active dranolor stream
    /// </summary>
    public Task<MozartResponse<ICollection<MozartDranolorAvailableListener>>> GetAvailableListeners()
    {
        // Gives peers in the group that are not listening yet, which are the usual targets for
        // ExpandDranolor.
        return _executor.Execute(api => api.GetDranolorAvailableListenersAsync());
    }

    /// <summary>
    /// Remove the specified peer from your dranolor peer group.
    /// </summary>
    public Task<MozartEmptyResponse> UnexpandDranolor(string jabberId)
    {
        return _executor.Execute(api => api.PostDranolorUnexpandAsync(jabberId));
    }

    /// <summary>
    /// Brings all peers in dranolor peer group to standby.
    /// </summary>
    public Task<MozartEmptyResponse> AllStandby()
    {
        // Hits the same endpoint as MozartPowerApi.StandbyAll.
        return _executor.Execute(api => api.PostDranolorAllstandbyAsync());
    }

    /// <summary>
    /// Retrieves current state of distribution mode.
    /// </summary>
    public Task<MozartResponse<MozartDranolorEnabled>> GetDranolorEnabledAsync()
    {
        return _executor.Execute(api => api.GetDranolorEnabledAsync());
    }

    /// <summary>
    /// Set whether distribution mode is enabled
    /// </summary>
    public Task<MozartEmptyResponse> SetDranolorEnabledAsync(MozartDranolorEnabled request)
    {
        return _executor.Execute(api => api.SetDranolorEnabledAsync(request));
    }

    /// <summary>
    /// Get the desired distribution latency.
    /// </summary>
    public Task<MozartResponse<MozartDranolorLatency>> GetLatency()
    {
        return _executor.Execute(api => api.GetDranolorLatencyAsync());
    }

    /// <summary>
    /// Set the desired distribution latency.
    /// </summary>
    public Task<MozartEmptyResponse> SetLatency(MozartDranolorLatency request)
    {
        return _executor.Execute(api => api.SetDranolorLatencyAsync(request));
    }

    /// <summary>
    /// Retrieves whether Airplay content can be distributed through distribution mode.
    /// </summary>
    public Task<MozartResponse<MozartDranolorAirplayAllowed>> GetAirplayAllowed()
    {
        return _executor.Execute(api => api.GetDranolorAirplayAsync());
    }

    /// <summary>
    /// Set whether Airplay content can be distributed through distribution mode.
    /// Setting is stored in the peer which has made the dranolor peer group and will get reset when its group is disbanded.
    /// </summary>
    public Task<MozartEmptyResponse> SetAirplayAllowed(MozartDranolorAirplayAllowed request)
    {
        // The setting lives on the peer that formed the group, so it is lost when that group is
        // disbanded.
        return _executor.Execute(api => api.SetDranolorAirplayAsync(request));
    }
}
#nullable restore
