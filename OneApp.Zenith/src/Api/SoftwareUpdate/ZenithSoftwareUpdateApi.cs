/*
 * Reads software-update status and settings, and sends update commands and settings. Each method
 * wraps one async operation in a lambda for the shared request executor.
 */
using System.Threading.Tasks;

namespace OneApp.Zenith.Api.SoftwareUpdate;

public class ZenithSoftwareUpdateApi
{
    private readonly ZenithRequestExecutor _executor;

    internal ZenithSoftwareUpdateApi(ZenithRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<ZenithResponse<ZenithSoftwareUpdateStatus>> GetSoftwareInfo()
    {
        return _executor.Execute(api => api.GetSoftwareupdateStatusAsync());
    }

    public Task<ZenithResponse<ZenithSoftwareUpdateSettings>> GetSoftwareUpdateSettings()
    {
        return _executor.Execute(api => api.GetSoftwareupdateSettingsAsync());
    }

    public Task<ZenithEmptyResponse> SetSoftwareUpdateCommand(ZenithSwupdatecommand command)
    {
        return _executor.Execute(api => api.PostSoftwareupdateCommandAsync(command));
    }

    /// <summary>
    /// Builds a new settings object with only AutomaticUpdate set and the other properties at their
    /// defaults. Unlike the command call, it returns the settings response rather than an empty
    /// one.
    /// </summary>
    public Task<ZenithResponse<ZenithSoftwareUpdateSettings>> SetAutomaticallyUpdate(bool automaticUpdate)
    {
        return _executor.Execute(api => api.SetSoftwareupdateSettingsAsync(new ZenithSoftwareUpdateSettings { AutomaticUpdate = automaticUpdate }));
    }
}
