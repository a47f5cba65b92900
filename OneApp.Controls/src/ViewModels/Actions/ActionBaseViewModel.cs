/*
 * Action view-model base: an Id plus an IsEnabled flag that starts true and notifies changes
 * through Set.
 */
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Actions;

public class ActionBaseViewModel : ViewModelBase
{
    private bool _isEnabled = true;

    public bool IsEnabled
    {
        get => _isEnabled;
        set => Set(ref _isEnabled, value);
    }

    public string Id { get; set; }
}
