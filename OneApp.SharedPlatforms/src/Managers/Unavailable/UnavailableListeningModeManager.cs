/*
 * Placeholder for listening modes. Only GetActiveListeningModeIdAsync answers directly, with a
 * completed id of 0. Every other member routes through DebugTask.ShouldNotBeCalledAsync with one
 * of these values: an empty list, null, false, a dummy mode, or no value for the plain Task
 * methods. No member reads the ids, modes or product it is given.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableListeningModeManager : IProductListeningModeManager
{
    public event EventHandler<ListeningMode>? ListeningModeChanged;

    public UnavailableListeningModeManager()
    {
        ListeningModeChanged?.Invoke(this,
            new ListeningMode("test", -1, ListeningModeOrigin.Default, ListeningModeRole.Standalone));
    }

    /// <summary>
    /// Skips DebugTask and answers 0 rather than null, so callers that treat null as no active mode
    /// will see an id here.
    /// </summary>
    public Task<int?> GetActiveListeningModeIdAsync()
    {
        return Task.FromResult<int?>(0);
    }

    public Task SetActiveListeningModeAsync(int id)
    {
        // SetActiveListeningModeAsync returns a plain Task, so the non-generic overload is used.
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task<ListeningMode?> GetListeningModeByIdAsync(int id)
    {
        // The type argument is spelled out because null alone does not fix the nullable
        // ListeningMode type.
        return DebugTask.ShouldNotBeCalledAsync<ListeningMode?>(null);
    }

    public Task<List<ListeningMode>> GetAvailableListeningModesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<ListeningMode>());
    }

    public Task<bool> CreateNewListeningModeAsync(ListeningMode listeningMode)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task AddFavoriteListeningModesAsync(List<int> listeningModeIds)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task<bool> UpdateListeningModeAsync(ListeningMode listeningMode, int id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> DeleteListeningModeAsync(int id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Neither the product nor the existing presets are read.
    /// </summary>
    public Task<bool> MigrateSoundModesFromCloudToProductAsync(IProduct product,
        List<ToneTouchPresets> existingSoundModes)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<IListeningModeFeatureSettings>> GetSoundFeaturesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<IListeningModeFeatureSettings>());
    }

    public Task<List<IListeningModeFeatureSettings>?> GetListeningModeFeatureSettingsAsync()
    {
        // This returns null, unlike GetSoundFeaturesAsync, which supplies an empty list.
        return DebugTask.ShouldNotBeCalledAsync<List<IListeningModeFeatureSettings>?>(null);
    }

    public Task<List<ListeningMode>> GetAvailableListeningModesConvertedAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<ListeningMode>());
    }

    public Task<List<ListeningMode>> ResetListeningModesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<ListeningMode>());
    }

    public Task<ListeningMode> ResetListeningModeAsync(int listeningModeId)
    {
        // The dummy mode uses id -1 with Default origin and Standalone role, the same values the
        // constructor builds.
        return DebugTask.ShouldNotBeCalledAsync(new ListeningMode("test", -1, ListeningModeOrigin.Default,
            ListeningModeRole.Standalone));
    }

    /// <summary>
    /// This overload takes no id, unlike UpdateListeningModeAsync(ListeningMode, int) above; both
    /// pass false.
    /// </summary>
    public Task<bool> UpdateListeningModeAsync(ListeningMode mozartListeningMode)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
