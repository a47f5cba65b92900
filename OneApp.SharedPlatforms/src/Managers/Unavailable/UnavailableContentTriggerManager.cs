/*
 * Stands in for the content-trigger feature of a product that lacks it. Every member except one
 * sends an empty list, an empty dictionary or false through DebugTask.ShouldNotBeCalledAsync, and
 * none of them reads its arguments. The exception is GetActiveContentAsync, which skips that
 * helper and returns a completed null directly.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableContentTriggerManager : IProductContentTriggerManager
{
    public Task<List<ContentTriggerItem>> GetContentTriggersAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<ContentTriggerItem>());
    }

    public Task<Dictionary<string, string>> GetContentAsync(string startWith = "")
    {
        return DebugTask.ShouldNotBeCalledAsync(new Dictionary<string, string>());
    }

    /// <summary>
    /// Null is returned straight away as a completed task, so callers must treat a null result as
    /// no active content.
    /// </summary>
    public Task<Core.Models.Product.Source.ContentTriggerItemWithId?> GetActiveContentAsync()
    {
        return Task.FromResult<Core.Models.Product.Source.ContentTriggerItemWithId?>(null);
    }

    public Task<bool> IsLgIntegratedAsync(bool useCachedValue = false)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> ModifyContentTriggerAsync(string uri, string label, string? listeningPositionId, int? listeningModeId, int? volumeLevel, double? sourceGain, string directivity)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> ResetContentTriggerAsync(string uri)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> TriggerContentAsync(string contentId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
