/*
 * Thin wrapper over the device's preset endpoints: each public method sends one client call
 * through the shared MozartRequestExecutor, which produces the response object. The
 * Set…PresetAsync and Set…SceneAsync methods add an action to the caller's MozartPresetProperties
 * and then store the whole object as a scene on the given preset. The caller's ActionList is
 * changed in place, so reusing one properties object for a second call carries over the action
 * added by the first call.
 */
namespace OneApp.Mozart.Api;

internal class MozartPresetsApi
{
    /// <summary>
    /// Shared executor that every call goes through; it is injected and never replaced.
    /// </summary>
    private readonly MozartRequestExecutor _executor;

    internal MozartPresetsApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<MozartResponse<IDictionary<string, MozartPreset>>> GetPresetsAsync()
    {
        return _executor.Execute(e => e.GetPresetsAsync());
    }
    
    public Task<MozartResponse<IDictionary<string, MozartContentItem>>> GetContentsAsync()
    {
        return _executor.Execute(e => e.GetContentAsync(string.Empty));
    }

    public Task<MozartEmptyResponse> TriggerPresetAsync(int presetId)
    {
        return _executor.Execute(e => e.ActivatePresetAsync(presetId));
    }

    /// <summary>
    /// Stores a net radio station on a preset through a separate endpoint, with a string preset id
    /// and only the station id, and without the scene properties the other setters use.
    /// </summary>
    public Task<MozartEmptyResponse> SetNetradioPresetOldAsync(string presetId, string netradioId)
    {
        var netradio = new MozartNetRadioPreset { StationId = netradioId };
        return _executor.Execute(e => e.SetPresetNetradioAsync(presetId, netradio));
    }

    public async Task<MozartEmptyResponse> SetNetradioPresetAsync(int presetId, string netradioContentId, MozartPresetProperties mozartProperties)
    {
        return await SetTriggerContentAsync(presetId, netradioContentId, mozartProperties);
    }
    
    public async Task<MozartEmptyResponse> SetSourcePresetAsync(int presetId, string contentId, MozartPresetProperties mozartProperties)
    {
        return await SetTriggerContentAsync(presetId, contentId, mozartProperties);
    }

    /// <summary>
    /// The playlist becomes a play-queue action from position 0, with Tidal as the provider when
    /// isUsingTidal is true and Spotify otherwise; for example, playlistId "abc" gives the Uri
    /// "playlist:abc".
    /// </summary>
    public Task<MozartEmptyResponse> SetPlaylistPresetAsync(int presetId, string playlistId, MozartPresetProperties mozartProperties, bool isUsingTidal = false)
    {
        var queueItem = new MozartPlayQueueItem
        {
            Provider = new MozartPlayQueueItemType { Value = isUsingTidal ? MozartPlayQueueItemTypeValue.Tidal : MozartPlayQueueItemTypeValue.Spotify },
            StartNowFromPosition = 0,
            Type = MozartPlayQueueItemType2.Playlist,
            Uri = $"playlist:{playlistId}"
        };
        
        // Putting the action at index 0 makes it the first action in the scene, ahead of any
        // actions already in the list.
        mozartProperties.ActionList.Insert(0,
            new MozartAction
            {
                QueueItem = queueItem,
                Type = MozartActionType.PlayQueue
            });

        return _executor.Execute(e => e.StoreSceneOnPresetAsync(mozartProperties, presetId));
    }
    
    public Task<MozartEmptyResponse> SetActionPresetAsync(int presetId, MozartAction action, MozartPresetProperties mozartProperties)
    {
        // Appended, unlike content and playlist actions, so it runs after the actions already in
        // the list.
        mozartProperties.ActionList.Add(action);

        return _executor.Execute(e => e.StoreSceneOnPresetAsync(mozartProperties, presetId));
    }
    
    public Task<MozartEmptyResponse> SetStandbySceneAsync(int presetId, MozartPresetProperties mozartProperties)
    {
        mozartProperties.ActionList.Add(new MozartAction{ Type = MozartActionType.Standby});

        return _executor.Execute(e => e.StoreSceneOnPresetAsync(mozartProperties, presetId));
    }
    
    public Task<MozartEmptyResponse> SetNoContentSceneAsync(int presetId, MozartPresetProperties mozartProperties)
    {
        // Stores the properties unchanged, so the scene holds only the actions the caller already
        // put in ActionList.
        return _executor.Execute(e => e.StoreSceneOnPresetAsync(mozartProperties, presetId));
    }
    
    /// <summary>
    /// Shared by the net radio and source setters: it puts a TriggerContent action for contentId
    /// first in the list and then stores the scene.
    /// </summary>
    private async Task<MozartEmptyResponse> SetTriggerContentAsync(int presetId, string contentId, MozartPresetProperties mozartProperties)
    {
        mozartProperties.ActionList.Insert(0,
            new MozartAction
            {
                ContentId = contentId,
                Type = MozartActionType.TriggerContent
            });

        return await _executor.Execute(e => e.StoreSceneOnPresetAsync(mozartProperties, presetId));
    }
}
