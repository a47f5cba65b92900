/*
 * Covers the whole lifecycle of the device's listening modes, plus reading the sound feature map
 * keyed by string. Each method puts its arguments unchanged into a lambda run by the shared
 * executor and returns the executor's task without awaiting, so results and exceptions reach the
 * caller directly. Ids are passed through with no checks in this class.
 */
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.Setup;


namespace OneApp.Mozart.Api.Sound;

internal class MozartListeningModeApi(MozartRequestExecutor executor)
{
    private readonly MozartRequestExecutor _executor = executor;  


    /// <summary>
    /// ActivateListeningModeV1
    /// </summary>
    public Task<MozartEmptyResponse> SetActiveListeningMode(int id)
    {
        // Activation is addressed by id alone and returns an empty response.
        // GetActiveListeningMode reads back a reference to the active mode rather than the full
        // mode.
        return _executor.Execute(api => api.ActivateListeningModeAsync(id));
    }



    /// <summary>
    /// GetActiveListeningModeV1
    /// </summary>
    public Task<MozartResponse<MozartListeningModeRef>> GetActiveListeningMode()
    {
        return _executor.Execute(api => api.GetActiveListeningModeAsync());
    }

    /// <summary>
    /// GetListeningModeV1
    /// </summary>
    public Task<MozartResponse<MozartListeningMode>> GetListeningModeByIdAsync(int id)
    {
        return _executor.Execute(api => api.GetListeningModeAsync(id));
    }

    /// <summary>
    /// GetListeningModeSetV1
    /// </summary>
    public Task<MozartResponse<ICollection<MozartListeningMode>>> GetAvailableListeningModes()
    {
        return _executor.Execute(api => api.GetListeningModeSetAsync());
    }



    /// <summary>
    /// CreateListeningModeV1
    /// </summary>
    public Task<MozartResponse<MozartNewResource>> CreateNewListeningMode(MozartListeningMode mozartListeningMode)
    {
        // The new mode's identity comes back in the MozartNewResource response. This method
        // doesn't set it.
        return _executor.Execute(api => api.CreateListeningModeAsync(mozartListeningMode));
    }



    /// <summary>
    /// UpdateListeningModeV1
    /// </summary>
    public Task<MozartEmptyResponse> UpdateListeningMode(MozartListeningMode mozartListeningMode, int id)
    {
        // The id selects which mode is overwritten with the given body, and the arguments go to
        // the client in the same body-then-id order.
        return _executor.Execute(api => api.UpdateListeningModeAsync(mozartListeningMode, id));
    }




    /// <summary>
    /// DeleteListeningModeV1
    /// </summary>
    public Task<MozartEmptyResponse> DeleteListeningMode(int id)
    {
        return _executor.Execute(api => api.DeleteListeningModeAsync(id));
    }


    /// <summary>
    /// GetSoundFeaturesV1
    /// </summary>
    public Task<MozartResponse<IDictionary<string, MozartSoundFeatureSet>>> GetSoundFeatures()
    {
        return _executor.Execute(api => api.GetSoundFeaturesAsync());
    }



    /// <summary>
    /// ResetListeningModesV1
    /// </summary>
    public Task<MozartResponse<ICollection<MozartListeningMode>>> ResetListeningModesAsync()
    {
        // Resets every mode at once and returns the resulting collection. ResetListeningModeAsync
        // resets one id and returns just that mode.
        return _executor.Execute(api => api.ResetAllListeningModesAsync());
    }

    /// <summary>
    /// ResetListeningModeV1
    /// </summary>
    public Task<MozartResponse<MozartListeningMode>> ResetListeningModeAsync(int listeningModeId)
    {
        return _executor.Execute(api => api.ResetListeningModeAsync(listeningModeId));
    }




}
