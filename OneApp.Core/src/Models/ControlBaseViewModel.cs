/*
 * Holds IsEnabled and IsVisible flags that both start true, stored through the base Set helper.
 * Subclasses may override either property.
 */
namespace OneApp.Core.Models;

public class ControlBaseViewModel : ViewModelBase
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
