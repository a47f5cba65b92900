/*
 * Wraps the device's active-state trigger endpoints behind a shared request executor, reducing
 * each response to either its result or a success flag.
 */
using OneApp.Mozart.Api.ListeningPosition.Models;

namespace OneApp.Mozart.Api.ListeningPosition;

internal class MozartActiveStateTriggerApi
{
    private MozartRequestExecutor _executor;

    internal MozartActiveStateTriggerApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public async Task<IDictionary<string, MozartSceneTriggerBaseProperties>?>
        GetActiveStateTriggersAsync()
    {
        var response = await _executor.Execute(api =>
            api.GetActiveStateTriggersAsync());
        // A failed request yields null rather than a partial result, so callers can treat null as
        // "not available".
        return response.IsSuccessful ? response.Result : null;
    }

    public async Task<bool> UpdateActiveStateTriggersAsync(MozartState state, MozartSceneTriggerBaseProperties props)
    {
        var response = await _executor.Execute(api =>
            api.PutActiveStateTriggerAsync(state, props));

        return response.IsSuccessful;
    }
}
