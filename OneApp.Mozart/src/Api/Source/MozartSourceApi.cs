namespace OneApp.Mozart.Api.Source;

/// <summary>
/// Source and HDMI input wrappers.
/// </summary>
internal class MozartSourceApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartSourceApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }
    
    /// <summary>
    /// Gets the currently selected source
    /// </summary>
    public Task<MozartResponse<MozartSource>> GetActiveSource()
    {
        return _executor.Execute(async api => await api.GetActiveSourceAsync());
    }
    
    /// <summary>
    /// Gets all the available sources on device
    /// </summary>
    public Task<MozartResponse<List<MozartSource>>> GetAvailableSources(bool useRemoteFiler = false)
    {
        // The list is built inside the executor call so failures are handled like any other
        // request.
        return _executor.Execute(async api =>
        {
            var availableSources = await api.GetAvailableSourcesAsync(useRemoteFiler);
            // A missing item list gives null rather than an empty list, so callers must check for
            // both.
            return availableSources.Items?.ToList();
        });
    }
    
    /// <summary>
    /// Activates a specific source by id
    /// </summary>
    public Task<MozartEmptyResponse> SetActiveSource(string sourceId)
    {
        return _executor.Execute(async api => await api.SetActiveSourceAsync(sourceId));
    }
    
    /// <summary>
    /// Gets all the current hdmi inputs
    /// </summary>
    public Task<MozartResponse<ICollection<MozartHdmiInputSettings>>> GetHdmiInputsAsync()
    {
        return _executor.Execute(async api => await api.GetHdmiAllAsync());
    }
    
    /// <summary>
    /// Sets the settings for a specific hdmi input by id
    /// </summary>
    public Task<MozartResponse<MozartHdmiInputSettings>> SetHdmiInputSettingAsync(string id, MozartHdmiSettings settings)
    {
        // Returns the settings the product stored for this input.
        return _executor.Execute(async api => await api.PutHdmiSettingsAsync(settings, id));
    }
    
    public async Task<MozartResponse<MozartClassicsAdapter>> GetConnectedClassicsAdapterAsync()
    {
        return await _executor.Execute(api =>
            api.GetConnectedClassicsAdapterAsync());
    }
    
    /// <summary>
    /// Clears stored Spotify credentials on the product.
    /// </summary>
    public Task<MozartEmptyResponse> ClearSpotifyCredentialsAsync()
    {
        return _executor.Execute(api => api.ClearSpotifyCredentialsAsync());
    }
}
