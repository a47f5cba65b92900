using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Storage;

namespace OneApp.Managers.ABToggles;

/// <summary>
/// Builds A/B toggles whose value is read from stored preferences.
/// </summary>
public class ABToggleFactory
{
    private readonly IStorageService _storageService;

    public ABToggleFactory(IStorageService storageService)
    {
        _storageService = storageService;
    }

    /// <summary>
    ///  action is a way to control if we need special behaviours for the toggle! 
    /// </summary>
    public ABToggle CreateABToggle(string name, bool defaultValue = false, Action action = null)
    {
        // The stored preference under this name wins; defaultValue is used only if none is stored.
        var result = _storageService.LoadPreference(name, defaultValue);
        return new ABToggle(name, result)
        {
            Action = action
        };
    }
}
