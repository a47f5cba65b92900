/*
 * Manages the device's PUC data through the shared executor: it lists files, records and
 * per-source settings, installs a record by id, and sets or resets the settings for one HDMI
 * input. Each method awaits one client call and returns its response unchanged.
 */
namespace OneApp.Mozart.Api.Source;

internal class MozartPUCApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartPUCApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public async Task<MozartResponse<MozartPucFilesArray>> GetAllPUCFilesAsync()
    {
        return await _executor.Execute(api =>
            api.GetAllPucFilesAsync());
    }
    
    public async Task<MozartResponse<MozartInstallRecordIdState>> GetInstallRecordIdStatusAsync()
    {
        return await _executor.Execute(api =>
            api.GetPucInstallRecordStatusAsync());
    }
    
    public async Task<MozartResponse<MozartPucSourceSettingsArray>> GetPUCSourceSettings()
    {
        return await _executor.Execute(api =>
            api.GetAllPucSourceSettingsAsync());
    }
    
    /// <summary>
    /// Starts installing the record with this id; GetInstallRecordIdStatusAsync reports how that
    /// installation is going.
    /// </summary>
    public async Task<MozartEmptyResponse> InstallRecordAsync(string recordId)
    {
        return await _executor.Execute(api =>
            api.SetPucRecordIdAsync(recordId));
    }
    
    public async Task<MozartEmptyResponse> SetPUCSettingAsync(string hdmiId, MozartPucSettings settings)
    {
        // The client takes the settings first and the HDMI id second, the reverse of this method's
        // parameters.
        return await _executor.Execute(api =>
            api.SetSourcePucSettingsAsync(settings, hdmiId));
    }
    
    public async Task<MozartEmptyResponse> ResetPUCSettingAsync(string hdmiId)
    {
        // Sends only the HDMI id; the request carries no settings.
        return await _executor.Execute(api =>
            api.ResetSourcePucSettingsAsync(hdmiId));
    }
}
