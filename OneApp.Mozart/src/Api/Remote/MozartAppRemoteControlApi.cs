using System.Threading.Tasks;
using OneApp.Mozart.Api.Remote.Models;

namespace OneApp.Mozart.Api.Remote;

/// <summary>
/// Wraps the key list and key trigger endpoints of the app remote control.
/// </summary>
internal class MozartAppRemoteControlApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartAppRemoteControlApi(MozartRequestExecutor mozartRequestExecutor)
    {
        _executor = mozartRequestExecutor;
    }

    /// <summary>
    /// Get remote key
    /// </summary>
    /// <remarks>
    /// Get the available App Remote Control keys and 
    /// the value of their assigned remote control buttons.
    /// </remarks>
    /// <returns> Returns a array includes available App Remote Control keys and corresponding assigned keys. </returns>
    public Task<MozartResponse<MozartRemoteUIKeyArray>> GetAvailableCommandsAsync()
    {
        return _executor.Execute<MozartRemoteUIKeyArray>(api => api.GetRemoteKeysAsync());
    }

    /// <summary>
    /// Press a remote control button
    /// </summary>
    /// <remarks>
    /// Trigger a remote control UIKey. 
    /// </remarks>
    /// <param name="id">id of the button to trigger</param>
    /// <param name="longpress">true for longpress otherwise false</param>
    /// <returns> EmptyObject. Can be read like simple empty return code or empty Mozart Response. </returns>
    public Task<MozartEmptyResponse> PostRemoteKeyTriggerAsync(string id, bool longpress = false)
    {
        // The long-press flag is mapped to the state enum, never sent as a raw bool, so the
        // default of false always sends an explicit False state.
        return _executor.Execute(api => api.PostRemoteKeyTriggerAsync(id, new MozartRemoteUIKeyState { State = 
            longpress
                ? MozartRemoteUIKeyStateState.LongPress
                : MozartRemoteUIKeyStateState.ShortPress}));
    }
}
