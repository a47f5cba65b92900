namespace OneApp.Mozart.Api;

/// <summary>
/// Wrappers for the product's software update endpoints, each run through the request executor.
/// </summary>
internal class MozartSoftwareUpdateApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartSoftwareUpdateApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    /// <summary>
    /// POST a software update command
    /// </summary>
    public Task<MozartEmptyResponse> PostSoftwareupdateCommand(MozartSwupdatecommand command)
    {
        return _executor.Execute(async api =>
            await api.PostSoftwareupdateCommandAsync(command));
    }
    
    /// <summary>
    /// GET the software update status
    /// </summary>
    public Task<MozartResponse<MozartSoftwareUpdateStatus>> GetSoftwareupdateStatus()
    {
        return _executor.Execute(async api =>
            await api.GetSoftwareupdateStatusAsync());
    }
    
    /// <summary>
    /// GET the software update settings
    /// </summary>
    public Task<MozartResponse<MozartSoftwareUpdateSettings>> GetSoftwareupdateSettings()
    {
        return _executor.Execute(async api =>
            await api.GetSoftwareupdateSettingsAsync());
    }
    
    /// <summary>
    /// SET the software update settings
    /// </summary>
    public Task<MozartResponse<MozartSoftwareUpdateSettings>> SetSoftwareupdateSettings(MozartSoftwareUpdateSettings settings)
    {
        // Returns the settings the product replies with, which may differ from those sent.
        return _executor.Execute(async api =>
            await api.SetSoftwareupdateSettingsAsync(settings));
    }
}
