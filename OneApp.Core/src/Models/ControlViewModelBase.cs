/*
 * Abstract form of the same pair of flags, both starting true and stored through the base Set
 * helper. It can only be used by subclassing.
 */
namespace OneApp.Core.Models;

public abstract class ControlViewModelBase : ViewModelBase
{
    public virtual bool IsEnabled
    {
        get => _isEnabled;
        set => Set(ref _isEnabled, value);
    }

    public virtual bool IsVisible
    {
        get => _isVisible;
        set => Set(ref _isVisible, value);
    }

    private bool _isVisible = true;
    private bool _isEnabled = true;
}
