/*
 * Wraps playback controls as lambdas run by the shared request executor: commands, state reads,
 * URI and radio sources, URI repeat, seeking and starting a user flow. Each method builds its
 * request body from the plain arguments it takes.
 */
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
internal class MozartPlaybackApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartPlaybackApi(MozartRequestExecutor executor) 
    {
        _executor = executor;
    }

    /// <summary>
    /// Returns a non-generic Task, so callers can await completion but get no response value back.
    /// </summary>
    public Task InvokeCommand(MozartCommand cmd)
    {
        return _executor.Execute(async api => await api.PostPlaybackCommandAsync(cmd));
    }

    public Task<MozartResponse<MozartPlaybackState>> GetPlayState()
    {
        return _executor.Execute(async api => await api.GetPlaybackStateAsync());
    }

    public Task<MozartEmptyResponse> SetUri(string uri)
    {
        return _executor.Execute(async api => await api.PostUriSourceAsync(new MozartUri { Location = uri }));
    }

    public Task<MozartEmptyResponse> PlayRadio(string radioId)
    {
        return _executor.Execute(async api => await api.SetNetradioStationAsync(radioId));
    }

    public Task<MozartEmptyResponse> ToggleUriRepeat(bool repeat)
    {
        return _executor.Execute(async api => await api.PostUriRepeatAsync(new MozartUriRepeat { Repeat = repeat }));
    }

    public Task<MozartEmptyResponse> SetPosition(int position)
    {
        // The caller's position is multiplied by 1000 before it is sent, so an argument of 90 goes
        // out as 90000.
        return _executor.Execute(async api => await api.SeekToPositionAsync(position * 1000));
    }

    public Task<MozartEmptyResponse> StartFlow()
    {
        // Sends a newly created MozartUserFlow with none of its properties set.
        return _executor.Execute(async api => await api.StartDeezerFlowAsync(new MozartUserFlow()));
    }
}
#nullable restore
